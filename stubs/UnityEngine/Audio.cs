// Stand-in for the game engine's audio: sources print what they play; spectra are computed from the clip's samples.
using System;

namespace UnityEngine
{
	public enum FFTWindow { Rectangular, Triangle, Hamming, Hanning, Blackman, BlackmanHarris }

	public static class AudioSettings
	{
		/// <summary>
		/// Fixed here, whereas Unity reports the actual output rate of the audio device.
		/// </summary>
		public static int outputSampleRate { get { return 48000; } }
	}

	public class AudioClip : Object
	{
		float[] data = new float[0];
		public int frequency { get; private set; }
		public int samples { get { return data.Length; } }
		public float length { get { return frequency == 0 ? 0 : (float)data.Length / frequency; } }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			// Channels and stream are ignored, so every clip is held as a single channel.
			return new AudioClip { name = name, frequency = frequency, data = new float[lengthSamples] };
		}
		public bool SetData(float[] values, int offsetSamples) { Array.Copy(values, 0, data, offsetSamples, Math.Min(values.Length, data.Length - offsetSamples)); return true; }
		internal float Sample(double seconds, bool loop)
		{
			long i = (long)Math.Floor(seconds * frequency);
			if (data.Length == 0 || i < 0) return 0;
			if (i >= data.Length) { if (!loop) return 0; i %= data.Length; }
			return data[i];
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute;
		bool playing;
		float startTime;
		static double[] cos, sin;

		public bool isPlaying { get { return playing && clip != null && (loop || Time.time - startTime < clip.length) && Time.time >= startTime; } }
		public void Play() { PlayDelayed(0); }
		public void PlayDelayed(float delay)
		{
			playing = true;
			startTime = Time.time + delay;
			if (!mute) Console.WriteLine("[audio] " + gameObject.name);
		}
		public void Stop() { playing = false; }

		/// <summary>Magnitude spectrum of the clip at the playback position: samples.Length bins over
		/// 0..outputSampleRate/2, Blackman-Harris window; zeros when nothing is playing.</summary>
		public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
		{
			Array.Clear(samples, 0, samples.Length);
			if (!isPlaying) return;
			int n = samples.Length * 2;
			double rate = AudioSettings.outputSampleRate, pos = Time.time - startTime, wsum = 0;
			double[] x = new double[n];
			for (int j = 0; j < n; j++)
			{
				double a = 2 * Math.PI * j / (n - 1);
				// The window is always Blackman-Harris and the channel is ignored, whereas Unity
				// applies the FFTWindow passed in.
				double w = 0.35875 - 0.48829 * Math.Cos(a) + 0.14128 * Math.Cos(2 * a) - 0.01168 * Math.Cos(3 * a);
				wsum += w;
				x[j] = w * clip.Sample(pos + j / rate, loop);
			}
			if (cos == null || cos.Length != n)
			{
				cos = new double[n]; sin = new double[n];
				for (int j = 0; j < n; j++) { cos[j] = Math.Cos(2 * Math.PI * j / n); sin[j] = Math.Sin(2 * Math.PI * j / n); }
			}
			for (int k = 0; k < samples.Length; k++)
			{
				double re = 0, im = 0;
				for (int j = 0; j < n; j++) { int i = (int)((long)k * j % n); re += x[j] * cos[i]; im -= x[j] * sin[i]; }
				samples[k] = (float)(Math.Sqrt(re * re + im * im) / wsum);
			}
		}
	}
}
