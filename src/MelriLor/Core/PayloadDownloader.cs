using System;
using System.Collections;
using MelriLor.PCubed;
using UnityEngine;

namespace MelriLor.Core
{
    /// <summary>
    /// Downloads message payloads through the download cache and calls back, on a later frame, with the finished
    /// WWW (null when the message described no payload).
    /// </summary>
    public class PayloadDownloader
    {
        private Runner m_runner;

        public void DownloadPayload(PayloadDescription payload, object userData, Action<object, WWW> onDownloaded)
        {
            if (m_runner == null)
            {
                m_runner = new GameObject("PayloadDownloader").AddComponent<Runner>();
            }
            m_runner.StartCoroutine(Download(payload, userData, onDownloaded));
        }

        private IEnumerator Download(PayloadDescription payload, object userData, Action<object, WWW> onDownloaded)
        {
            WWW download = payload != null ? WWW.LoadFromCacheOrDownload(payload.Url, payload.Version) : null;
            yield return download;
            onDownloaded(userData, download);
        }

        private class Runner : MonoBehaviour
        {
        }
    }
}
