/*
 * Runs HTTP GET and POST requests as coroutines on this component with Unity's WWW and passes the
 * response body to a callback. The public methods only choose between a relative path, prefixed
 * with the url field, and a full URL, then start one of three coroutines. The GET overloads that
 * take a dictionary turn it into a query string through HTTPData.GenerateURL, while POST sends it
 * as form fields. Other classes reach the component through the static Instance.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace Rooster
{
	public class HTTPClientMain : MonoBehaviour
	{

	    /// <summary>
	    /// Base prepended by the non-full-URL methods: with url "A/" and path "b", the request goes
	    /// to "A/b".
	    /// </summary>
	    public string url;
	    public bool debugLevel;

	    private static HTTPClientMain ins;
	    /// <summary>
	    /// Finds the scene's HTTPClientMain on first use and caches it; if there is none, every
	    /// access searches again and returns null.
	    /// </summary>
	    public static HTTPClientMain Instance
	    {
	        get
	        {
	            if (ins == null)
	            {
	                ins = FindObjectOfType<HTTPClientMain>();
	            }
	            return ins;
	        }
	    }
	    //can do Post data
		public void POST (string urlPost, Dictionary<string, string> data, Action<HTTPResponseCallback> callback)
		{
			StartCoroutine (GetDataPost (urlPost, data, callback, false));
		}

	    public void POSTFullUrl(string urlPost, Dictionary<string, string> data, Action<HTTPResponseCallback> callback)
	    {
	        StartCoroutine(GetDataPost(urlPost, data, callback, true));
	    }

	    //can do Get method
		public void GET (string urlPost, Action<HTTPResponseCallback> callback)
		{
			StartCoroutine (GetDataGet (urlPost, callback, false));
		}

		public void GET (string urlPost, Dictionary<string, string> data, Action<HTTPResponseCallback> callback)
		{
			StartCoroutine (GetDataGet (urlPost, data, callback, false));
		}

	    public void GETFullUrl(string urlPost, Action<HTTPResponseCallback> callback)
	    {
	        StartCoroutine(GetDataGet(urlPost, callback, true));
	    }

	    public void GETFullUrl(string urlPost, Dictionary<string, string> data, Action<HTTPResponseCallback> callback)
	    {
	        StartCoroutine(GetDataGet(urlPost, data, callback, true));
	    }

		IEnumerator GetDataPost (string urlPost, Dictionary<string, string> data, Action<HTTPResponseCallback> callback, bool IsFullUrl)
		{
			// A null dictionary sends an empty form; because a form is passed, WWW issues a POST.
			WWWForm form = new WWWForm ();
			if (data != null) {
				foreach (var item in data) {
					form.AddField (item.Key, item.Value);
				}
			}

			WWW download = new WWW (IsFullUrl ? (urlPost) : (url + urlPost), form);

			yield return download;

			// Only the body text reaches the callback and download.error is not read, so callers
			// judge success from the text alone. A null callback still sends the request.
			if (callback != null) {
				HTTPResponseCallback res = new HTTPResponseCallback ();
				res.json = download.text;
				if (debugLevel) {
					Debug.LogWarning("["+urlPost+EncryptManager.decode("Pk9XDg==")+res.json);
				}
				callback (res);
			}
		}

		IEnumerator GetDataGet (string urlPost, Action<HTTPResponseCallback> callback, bool IsFullUrl)
		{	
			WWW download = new WWW (IsFullUrl ? (urlPost) : (url+urlPost));
			yield return download;
			if (callback != null) {
				HTTPResponseCallback res = new HTTPResponseCallback ();
				res.json = download.text;
				if (debugLevel) {
					Debug.LogWarning("["+urlPost+EncryptManager.decode("Pk9XDg==")+res.json);
				}
				callback (res);
			}
		}
		IEnumerator GetDataGet (string urlPost, Dictionary<string, string> data,Action<HTTPResponseCallback> callback, bool IsFullUrl)
		{	
			// The query is added before the base url is prefixed, so {a:1} on path "p" requests
			// url + "p?a=1", and the debug log shows the path with its query.
			urlPost += HTTPData.GenerateURL (data);
			WWW download = new WWW (IsFullUrl ? (urlPost) : (url+urlPost));
			yield return download;
			if (callback != null) {
				HTTPResponseCallback res = new HTTPResponseCallback ();
				res.json = download.text;
				if (debugLevel) {
					Debug.LogWarning("["+urlPost+EncryptManager.decode("Pk9XDg==")+res.json);
				}
				callback (res);
			}
		}
	}
}
