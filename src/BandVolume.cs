/*
 * Measures how loud the playing music is between 20 and 2000 Hz each frame. It exposes the
 * reading, scaled by 1000, through value and getVolume, and derives scoreColor from it. BandVol
 * samples whichever AudioSource Common.stateMusicBG selects, and Update also pushes each reading
 * into a rolling list. Start must run first to find both tagged sources and allocate the 1024-bin
 * buffer.
 */
using UnityEngine;
using System.Collections.Generic;

public class BandVolume : MonoBehaviour
{
    private static BandVolume _instance;

    /// <summary>
    /// Lazy scene lookup that is cached after the first hit and stays null if no BandVolume exists.
    /// </summary>
    public static BandVolume instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<BandVolume>();
            }
            return _instance;
        }
    }

    private float[] freqData;
	private int nSamples = 1024;
    private float fMax;
    public Transform ball;

	int averageCount = 60;
	public List<float>  averaged;
	
   
    public AudioSource music;
    public AudioSource musicWithoutPrelude;

	private float volume;
	
    public float getVolume()
    {
        return volume;
    }

    // Start is called before the first frame update
    void Start()
    {
        music = GameObject.FindWithTag("ThemeGame").GetComponent<AudioSource>();
        musicWithoutPrelude = GameObject.FindWithTag("ThemeGamePrelude").GetComponent<AudioSource>();
        freqData = new float[nSamples];
        // The spectrum spans zero to half the output rate, and the division here is integer: 48000
        // gives 24000.
        fMax = AudioSettings.outputSampleRate / 2;
		
		// Pre-fills the window with zeros; Update adds one entry and removes one, so the length
		// stays fixed.
		for(int i=0; i< averageCount; i++){averaged.Add(0);}
    }

    // freqRange to get volume range
	
    private float BandVol(float fLow, float fHigh)
    {
        fLow = Mathf.Clamp(fLow, 20, fMax); // limit low
        fHigh = Mathf.Clamp(fHigh, fLow, fMax); // limit high

		switch(Common.stateMusicBG){
            case Common.StateMusic.GameNotPrelude:
                    musicWithoutPrelude.GetSpectrumData(freqData, 0, FFTWindow.BlackmanHarris);
		   		break;
            
            default:
                    music.GetSpectrumData(freqData, 0, FFTWindow.BlackmanHarris);
		   		break;
		}
		
        // convert frequency to array index
        int n1 = Mathf.FloorToInt(fLow * nSamples / fMax);
        int n2 = Mathf.FloorToInt(fHigh * nSamples / fMax);
        float sum = 0;
        for (int i = n1; i <= n2; i++)
        {
            sum += freqData[i];//sum frequence data
        }
        return sum / (n2 - n1 + 1);
    }

    float getAverage()
    {
        float sum = 0;
        for (int i = 0; i < averaged.Count; i++)
        {
            sum += averaged[i];
        }
        return sum / averaged.Count;
    }

    public Color scoreColor;

    // Update is called once per frame
    void Update()
    {

        float v1 = BandVol(20, 2000);
        float v2 = v1 * 1000;

        volume = v2;

		averaged.Add(v1 * 1000);
		averaged.RemoveAt(0);

            // Each channel is v2/3 clamped to 0.75–1, so quiet music still gives a light grey: v2
            // = 1.5 yields 0.5, which becomes 0.75.
            scoreColor = adjustColor(new Color(v2 / 3, v2 / 3, v2 / 3));

		value = v2;
    }
	
	public float value;

    private Color adjustColor(Color color)
    {
        return new Color(Mathf.Clamp(color.r, 0.75f, 1), Mathf.Clamp(color.g, 0.75f, 1), Mathf.Clamp(color.b, 0.75f, 1));
    }
}
