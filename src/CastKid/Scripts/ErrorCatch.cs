/*
 * Collects error and exception log messages, which can arrive on any thread through
 * logMessageReceivedThreaded, into str and mirrors the pending text in PlayerPrefs. Update,
 * running on the main thread, appends the pending text to log.txt under persistentDataPath and
 * clears both copies. The lock guards str between these two sides. Nothing is captured until Init
 * is called.
 */
using UnityEngine;
using System.IO;

public class ErrorCatch:SingerMonoObject<ErrorCatch>
{
    string str;
    object locker = new object();
    string path { get { return Application.persistentDataPath + "/log.txt"; } }

    public void Init() {
        //判断文件是不是存在
        if (!File.Exists(path)) {
            StreamWriter sw = File.CreateText(path);
            sw.Close();
            str = string.Empty;

        }
        // Text still cached in PlayerPrefs from a run that ended before Update could write it is
        // reloaded here and written to the file on the next Update.
        str = PlayerPrefs.GetString(Application.productName + "_cache");
        Application.logMessageReceivedThreaded += (condition, stackTrace, ltype) => {
            if (ltype == LogType.Exception || ltype == LogType.Error) {
                lock (locker) {
                    str += condition + "\n" + stackTrace;
                    PlayerPrefs.SetString(Application.productName + "_cache", str);
                }
            }
            
        };
    }
	private void Update()
	{
		// The lock covers the check, the file append and the clear, so a message that arrives from
		// another thread during the write is not wiped.
		lock (locker)
		if(!string.IsNullOrEmpty(str)){
            File.AppendAllText(path, str);
            str = string.Empty;
            PlayerPrefs.SetString(Application.productName + "_cache", string.Empty);
		}
	}
}
