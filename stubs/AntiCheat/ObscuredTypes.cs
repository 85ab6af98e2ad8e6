// Stand-in for the anti-cheat plug-in: obscured values held plainly, and prefs saved with a check value beside each entry.
using System;
using System.Globalization;
using UnityEngine;
using CodeStage.AntiCheat.Storage;

namespace CodeStage.AntiCheat.ObscuredTypes {
	public struct ObscuredInt {
		/// <summary>
		/// The value is held unencrypted here, whereas the toolkit's obscured types keep it
		/// encrypted in memory with a random key; the float and string below are the same.
		/// </summary>
		readonly int value;
		ObscuredInt(int value) { this.value = value; }
		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
		public static implicit operator int(ObscuredInt v) { return v.value; }
		public static ObscuredInt operator ++(ObscuredInt v) { return new ObscuredInt(v.value + 1); }
		public static ObscuredInt operator --(ObscuredInt v) { return new ObscuredInt(v.value - 1); }
		public override string ToString() { return value.ToString(); }
	}

	public struct ObscuredFloat {
		readonly float value;
		ObscuredFloat(float value) { this.value = value; }
		public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
		public static implicit operator float(ObscuredFloat v) { return v.value; }
		public override string ToString() { return value.ToString(); }
	}

	public struct ObscuredString {
		readonly string value;
		ObscuredString(string value) { this.value = value; }
		public static implicit operator ObscuredString(string value) { return new ObscuredString(value); }
		public static implicit operator string(ObscuredString v) { return v.value; }
		public override string ToString() { return value; }
	}

	// Plain PlayerPrefs entries; PrefsCheck.Key(key) holds PrefsCheck.Hash(key, value) and a mismatch on read calls onAlterationDetected.
	public static class ObscuredPrefs {
		public static Action onAlterationDetected;

		static ObscuredPrefs() {
			Engine.Resetting += () => onAlterationDetected = null;
		}

		public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }

		public static int GetInt(string key, int defaultValue = 0) {
			if (!PlayerPrefs.HasKey(key)) return defaultValue;
			int v = PlayerPrefs.GetInt(key);
			Check(key, v.ToString(CultureInfo.InvariantCulture));
			return v;
		}

		public static void SetInt(string key, int value) {
			PlayerPrefs.SetInt(key, value);
			PlayerPrefs.SetString(PrefsCheck.Key(key), PrefsCheck.Hash(key, value.ToString(CultureInfo.InvariantCulture)));
		}

		public static bool GetBool(string key, bool defaultValue = false) {
			return GetInt(key, defaultValue ? 1 : 0) == 1;
		}

		public static void SetBool(string key, bool value) { SetInt(key, value ? 1 : 0); }

		public static string GetString(string key, string defaultValue = "") {
			if (!PlayerPrefs.HasKey(key)) return defaultValue;
			string v = PlayerPrefs.GetString(key);
			Check(key, v);
			return v;
		}

		public static void SetString(string key, string value) {
			PlayerPrefs.SetString(key, value);
			PlayerPrefs.SetString(PrefsCheck.Key(key), PrefsCheck.Hash(key, value));
		}

		static void Check(string key, string value) {
			if (PlayerPrefs.GetString(PrefsCheck.Key(key), "") != PrefsCheck.Hash(key, value) && onAlterationDetected != null) onAlterationDetected();
		}
	}
}

namespace CodeStage.AntiCheat.Storage {
	// The check value saved beside each ObscuredPrefs entry: FNV-1a of key, '=' and the value's text, as 8 hex digits.
	public static class PrefsCheck {
		public static string Key(string key) { return key + "~check"; }

		public static string Hash(string key, string value) {
			uint h = 2166136261;
			foreach (char c in key + "=" + value) { h ^= c; h *= 16777619; }
			return h.ToString("x8");
		}
	}
}
