using UnityEngine;
using UnityEngine.UI;

public class FpsDisplay : MonoBehaviour {
    static private bool s_visible = true;
    private float updateInterval = 0.066f;
    public Text m_text;

    private float accum = 0; // FPS accumulated over the interval  
    private float frames = 0; // Frames drawn over the interval  
    private float timeleft; // Left time for current interval 

    private void Start()
    {
        if (!GameManager.Instance.DebugModel)
            m_text.gameObject.SetActive(false);


        timeleft = updateInterval;


    }

    // Update is called once per frame  
    private void Update()
    {
        if (Time.deltaTime <= 0f)
            return;
        timeleft -= Time.deltaTime;
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        // Interval ended - update GUI text and start new interval  
        if (timeleft <= 0.0)
        {
            // display two fractional digits (f2 format) 
            m_text.text = "FPS = " + (accum / frames).ToString("f2");

            m_text.color = s_visible ? Color.white : Color.clear;


            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0.0f;

        }


    }
}
