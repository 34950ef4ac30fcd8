/*
 * Runs WWW requests as coroutines on the scene's Loom component and caches downloaded images as
 * PNG files, keeping each file's path in PlayerPrefs under its url. It also moves work between
 * threads: RunAsync hands actions to the thread pool up to maxThreads at a time, and
 * QueueOnMainThread adds them to a locked static list that Update drains on the main thread.
 * Downloads need a Loom in the scene, and queued actions run only while one is updating.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;


public class Loom : MonoBehaviour
{
	public static int maxThreads = 4;

	static int numThreads;

	private static Loom instance;

	public delegate void WWWCallback(Result<string> result);

	private static readonly List<Action> actions = new List<Action>();

	private int count;

	public static Loom Instance
	{
		get
		{
			if (instance == null)
				instance = FindObjectOfType<Loom>();
			return instance;
		}
	}

	public static void Download(string url, Action<WWW> callback, IEnumerable<KeyValuePair<string, string>> parameters = null)
	{
		Instance.StartCoroutine(Instance.DownloadIEnumerator(url, callback, parameters));

	}

	public static void DownloadImage(string url, Action<Texture> callback)
	{
		// A cached file is read synchronously and handed back at once; new Texture2D(2, 2) is a
		// placeholder that LoadImage resizes to the image.
		if (PlayerPrefs.HasKey(url) && File.Exists(PlayerPrefs.GetString(url)))
		{
			var prefsData = File.ReadAllBytes(PlayerPrefs.GetString(url));
			Texture2D prefTex = new Texture2D(2, 2);
			prefTex.LoadImage(prefsData);

			callback.CallCallback(prefTex);
		}
		else
		{
			Instance.StartCoroutine(Instance.DownloadIEnumerator(url,
																 www =>
																 {
																	 Texture2D tex = www.texture;
																	 byte[] encodedTex = tex.EncodeToPNG();
																	 // The file is cached only when the request had no
																	 // error and PNG encoding produced bytes, but the
																	 // callback receives the texture either way.
																	 if (string.IsNullOrEmpty(www.error) && encodedTex != null && encodedTex.Length > 0)
																	 {
																		 // The file name comes from the url's MD5, so each url
																		 // keeps one file that no other url shares.
																		 String pathSave = System.IO.Path.Combine(Application.persistentDataPath, BitConverter.ToString(System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(url))).Replace("-", "") + ".png");
																		 System.IO.File.WriteAllBytes(pathSave, encodedTex);
																		 PlayerPrefs.SetString(url, pathSave);
																	 }
																	 callback.CallCallback(tex);
																 }));
		}
	}

	public static void Download(string url, IEnumerable<KeyValuePair<string, string>> parameters, WWWCallback callback)
	{
		Instance.StartCoroutine(Instance.DownloadIEnumerator(url, parameters, callback));
	}

	IEnumerator DownloadIEnumerator(string url, Action<WWW> callback, IEnumerable<KeyValuePair<string, string>> parameters = null)
	{
		WWWForm form = null;

		// With no parameters the request is a plain GET; any parameters, even an empty sequence,
		// make it a form POST.
		if (parameters != null)
		{
			form = new WWWForm();


			foreach (var parameter in parameters)
			{
				form.AddField(parameter.Key, parameter.Value);
			}
		}

		WWW www = form == null ? new WWW(url) : new WWW(url, form);

		yield return www;

		callback.CallCallback(www);
	}

	IEnumerator DownloadIEnumerator(string url, IEnumerable<KeyValuePair<string, string>> parameters, WWWCallback callback)
	{
		WWWForm form = null;

		if (parameters != null)
		{
			form = new WWWForm();


			foreach (var parameter in parameters)
			{
				form.AddField(parameter.Key, parameter.Value);
			}
		}

		WWW www = form == null ? new WWW(url) : new WWW(url, form);

		yield return www;

		// On failure Handle gets a null response with the error, so the callback receives an error
		// Result.
		if (!www.isDone || !string.IsNullOrEmpty(www.error))
		{
			Handle(null, www.error, callback);
		}
		else
		{
			Handle(www.text, www.error, callback);
		}
	}

	static void Handle(string response, string error, WWWCallback callback)
	{
		if (callback == null)
			return;

		if (!string.IsNullOrEmpty(error))
		{
			callback(new Result<string>(null, error));
		}
		else
		{
			callback(new Result<string>(response));
		}
	}

	public static void QueueOnMainThread(Action action)
	{
		lock (actions)
		{
			actions.Add(action);
		}
	}

	public static Thread RunAsync(Action a)
	{
		// Spins in 1 ms sleeps on the calling thread until a pool slot is free.
		while (numThreads >= maxThreads)
		{
			Thread.Sleep(1);
		}

		Interlocked.Increment(ref numThreads);
		ThreadPool.QueueUserWorkItem(RunAction, a);
		return null;
	}

	static void RunAction(object action)
	{
		try
		{
			((Action)action)();
		}

		finally
		{
			// The count drops in finally, so an action that throws still frees its slot.
			Interlocked.Decrement(ref numThreads);
		}
	}

	void Update()
	{
		// Count is read without the lock as a cheap check, while the copy and clear happen under
		// it. The actions run after the lock is released, so they can queue more work, which runs
		// next frame.
		if (actions.Count > 0)
		{
			Action[] actionsToRun;
			lock (actions)
			{
				actionsToRun = actions.ToArray();
				actions.Clear();
			}
			foreach (var a in actionsToRun)
			{
				a();
			}
		}
	}


}
