// Stand-in for the game's asset and download system (not the real one): downloads one patch archive with UnityWebRequest in a coroutine, checks it, saves it and unzips it into the asset folder.
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using Cute;
using TelreVan;
using UnityEngine;
using UnityEngine.Networking;

namespace UniSDK
{
    public class HttpDownload
    {
        const int WriteChunkSize = 256 * 1024;

        public static readonly HttpDownload Instance = new HttpDownload();

        MonoBehaviour m_Runner;
        Coroutine m_Routine;
        int m_Generation;

        // Stops the download under way, if any; its finish action is not called.
        public void Clear()
        {
            m_Generation++;
            if (m_Runner != null && m_Routine != null)
            {
                m_Runner.StopCoroutine(m_Routine);
            }
            m_Runner = null;
            m_Routine = null;
        }

        public void DownloadStart(DownloadParams xParams, MonoBehaviour xCoroutineObj)
        {
            Clear();
            if (xParams == null) return;
            if (xCoroutineObj == null || string.IsNullOrEmpty(xParams.mUrl) || string.IsNullOrEmpty(xParams.mSavePath))
            {
                xParams.mOnFinish?.Invoke(Code.InvalidParams, 0, "invalid params", 0);
                return;
            }
            m_Runner = xCoroutineObj;
            m_Routine = xCoroutineObj.StartCoroutine(Download(xParams, m_Generation));
        }

        // The archive is written as savePath + ".v" + md5 + ".zip.part" and unzipped; once unzipped it is kept as
        // savePath + ".v" + md5 + ".zip", the name by which TelreVanMgr knows the patch is held (and deletes after a failure).
        IEnumerator Download(DownloadParams p, int generation)
        {
            yield return null;
            UnityWebRequest request = UnityWebRequest.Get(p.mUrl);
            yield return request.SendWebRequest();
            if (generation != m_Generation) yield break;

            int httpCode = (int)request.responseCode;
            byte[] data = request.downloadHandler.data ?? new byte[0];
            if (request.isNetworkError)
            {
                Finish(p, generation, request.error != null && request.error.Contains("timed out") ? Code.TimeOut : Code.LinkError, 0, request.error, httpCode);
                yield break;
            }
            if (httpCode == (int)HTTPStatusCode._301_Moved_Permanently || httpCode == (int)HTTPStatusCode._302_Temporary_Redirect)
            {
                Finish(p, generation, Code.RedirectError, 0, "redirect not followed", httpCode);
                yield break;
            }
            if (request.isHttpError)
            {
                Finish(p, generation, Code.LinkError, 0, request.error, httpCode);
                yield break;
            }
            if (p.mFileSize > 0 && data.Length != p.mFileSize)
            {
                Finish(p, generation, Code.SizeError, data.Length, "size " + data.Length + " instead of " + p.mFileSize, httpCode);
                yield break;
            }
            if (!string.IsNullOrEmpty(p.mMd5) && !Convert.ToHexStringLower(MD5.HashData(data)).Equals(p.mMd5, StringComparison.OrdinalIgnoreCase))
            {
                Finish(p, generation, Code.MD5Error, data.Length, "md5 differs", httpCode);
                yield break;
            }

            p.mOnStart?.Invoke(data.Length);
            string zipPath = p.mSavePath + ".v" + p.mMd5 + ".zip";
            string partPath = zipPath + ".part";
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(zipPath)));
            }
            catch (Exception e)
            {
                Finish(p, generation, Code.CreateFolderError, data.Length, e.Message, httpCode);
                yield break;
            }
            if (!HasSpace(zipPath, data.Length * 2L))
            {
                Finish(p, generation, Code.SpaceNotEnough, data.Length, "not enough space", httpCode);
                yield break;
            }

            // Written a chunk a frame, reporting the bytes written so far.
            int written = 0;
            while (written < data.Length || written == 0)
            {
                int count = Math.Min(WriteChunkSize, data.Length - written);
                try
                {
                    using (var stream = new FileStream(partPath, written == 0 ? FileMode.Create : FileMode.Append))
                    {
                        stream.Write(data, written, count);
                    }
                }
                catch (Exception e)
                {
                    Finish(p, generation, Code.WriteFileError, written, e.Message, httpCode);
                    yield break;
                }
                written += count;
                p.mOnProgress?.Invoke(written);
                if (data.Length == 0) break;
                yield return null;
                if (generation != m_Generation) yield break;
            }

            Code unzipCode = Code.UnknownError;
            string unzipMessage = "";
            var callback = new UnzipCallback { OnFinished = (code, message) => { unzipCode = code; unzipMessage = message; } };
            yield return NtUnzip.Instance.Unzip(partPath, AssetManager.AssetFileDirectory, callback);
            if (generation != m_Generation) yield break;
            try
            {
                if (unzipCode == Code.UnZipSucess) File.Move(partPath, zipPath, true);
                else File.Delete(partPath);
            }
            catch (Exception e)
            {
                Debug.LogError("HttpDownload: " + e.Message);
            }
            Finish(p, generation, unzipCode, data.Length, unzipMessage, httpCode);
        }

        static bool HasSpace(string path, long bytes)
        {
            try
            {
                return new DriveInfo(Path.GetPathRoot(Path.GetFullPath(path))).AvailableFreeSpace >= bytes;
            }
            catch (Exception)
            {
                return true;
            }
        }

        // The last thing the coroutine does; the finish action may start the next download at once.
        void Finish(DownloadParams p, int generation, Code code, long bytes, string message, int httpCode)
        {
            if (generation != m_Generation) return;
            m_Runner = null;
            m_Routine = null;
            p.mOnFinish?.Invoke(code, bytes, message ?? "", httpCode);
        }
    }
}
