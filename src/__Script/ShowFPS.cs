/*
 * Counts frames over UpdateInterval seconds and draws the resulting frame rate as a large red
 * label through OnGUI.
 */
using UnityEngine;

public class ShowFPS :SingerMonoObject<ShowFPS> {

	public float UpdateInterval = 0.5F;//刷新时间

	private float _lastInterval;
	private int _frames = 0;
	private float _fps;
	private float curTime;
	private GUIStyle style;

	void Awake () {
		style = new GUIStyle();
		style.normal.background = null;   
		style.normal.textColor = new Color(1.0f,0.0f,0.0f);
		style.fontSize = 40;
		_frames=0;
		curTime = 0;
	}

	void OnGUI ()
	{
		GUI.Label(new Rect(100,100, 200, 200),"FPS:"+_fps, style);
	}
	// Update is called once per frame
	void Update ()
	{
		_frames++;
		curTime += Time.deltaTime;
		if (curTime >=UpdateInterval)
		{
			// Subtracting the interval keeps leftover time; for example, 30 frames in 0.5 s shows
			// 60.
			curTime -= UpdateInterval;
			_fps = (int)(_frames/UpdateInterval);
			_frames=0;
		}

	}
}
