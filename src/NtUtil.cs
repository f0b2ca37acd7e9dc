/*
 * Gathers helpers for logging, QR codes and texture loading. LogHelper callers push messages into
 * a locked queue on a singleton that is created on first use. Its constructor starts a pool thread
 * that drains the queue in batches and appends them to a dated file under the persistent data
 * folder. QRCode encodes text into a black-and-white Texture2D, optionally with a logo pasted over
 * the centre, and decodes a texture back to text. As a component, it regenerates and draws its
 * static URL whenever its size changes. WWWLoadRes loads a local file as a texture in a coroutine
 * and hands it to a callback.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;

using UnityEngine;
using UnityEngine.UI;

using ZXing;
using ZXing.Common;
using ZXing.QrCode;

using ICSharpCode.SharpZipLib.Zip;

	/// <summary>
	/// Log manager.
	/// </summary>
	public class LogHelper
	{
		/// <summary>
		/// The level of the log.
		/// </summary>
		public enum LogLevel
		{
			info,
			debug,
			warning,
			error,
			others,
		}

		/// <summary>
		/// Thin wrapper over string.Format; if the placeholders do not match args, it throws
		/// FormatException.
		/// </summary>
		public static string formatStr(string str, params object[] args)
		{
			return string.Format(str, args);
		}

        public string GetUTF8EncodingString(string s)
        {
            byte[] b = Encoding.ASCII.GetBytes(s);
            return Encoding.UTF8.GetString(b);
        }

		/// <summary>
		/// Info, Log, Waring and Error all go through the private Log below into the same queue;
		/// none of them writes to disk directly.
		/// </summary>
		public static void  Info(string str)
		{
            Log(str, LogLevel.info);
		}
					
		public static void  Log(string str)
		{
            Log(str, LogLevel.debug);
		}

		public static void  Waring(string str)
		{
            Log(str, LogLevel.warning);
		}

		public static void  Error(string str)
		{
            Log(str, LogLevel.error);
		}

        /// <summary>
        /// Log the specified str and level.
        /// </summary>
        /// <param name="str">String.</param>
        /// <param name="level">Level.</param>
        private static void  Log(string str,  LogLevel level = LogLevel.debug)
        {
            // Only enqueues, so the call returns without waiting for file I/O; the worker thread
            // writes later. First use of Instance creates the helper and starts that worker.
            Instance.PushLog(str);
        }

        /// <summary>
        /// The m_locker.
        /// </summary>
        UnityEngine.Object m_locker = new UnityEngine.Object();
        /// <summary>
        /// The m_log queue.
        /// </summary>
        Queue<string> m_logQueue = new Queue<string>();
        
        /// <summary>
        /// Pushs the log.
        /// </summary>
        /// <param name="strLog">String log.</param>
        private void PushLog(string strLog)
        {
            // Shares this lock with GetLog and CurrentLogCount, so callers on any thread and the
            // worker never touch the queue at the same time.
            lock (m_locker)
            {
                m_logQueue.Enqueue(strLog);
            }
        }

        /// <summary>
        /// Gets the log.
        /// </summary>
        /// <returns>The log.</returns>
        private string GetLog()
        {
            // Returns an empty string when the queue is empty, because Queue.Dequeue would throw
            // InvalidOperationException there.
            string sLog = string.Empty;
            lock (m_locker)
            {
                if (m_logQueue.Count > 0)
                {
                    sLog = m_logQueue.Dequeue();
                }
            }
            return sLog;
        }

        /// <summary>
        /// Currents the log count.
        /// </summary>
        /// <returns>The log count.</returns>
        private int CurrentLogCount()
        {
            int nCount = 0;
            lock (m_locker)
            {
                nCount = m_logQueue.Count;
            }
            return nCount;
        }

        /// <summary>
        /// The maximum number of logs written per pass.
        /// </summary>
        private const int MAX_WRITE_NUM = 10;

        /// <summary>
        /// Writes the log.
        /// </summary>
        /// <param name="strMsg">String message.</param>
        /// <param name="prefix">通过该参数指定文件名</param>
        public void WriteLog(string strMsg, string prefix)
        {
            string fullPath = this.m_LogPath;
            // The file name is the prefix, six underscores, the current date as yyyy-MM-dd and
            // .log, so each day gets its own file.
            string logName = DateTime.Now.ToString("______yyyy-MM-dd");

            string strFileName = string.Format("{0}{1}.log", prefix, logName);

            // Checked on every write, so the folder is recreated if it disappears while the game
            // runs.
            if (!this.isDirExist(fullPath))
            {
                Directory.CreateDirectory(fullPath);
            }

            // Append opens an existing file or creates a new one; FileShare.ReadWrite lets others
            // read the file while it is open.
            using (FileStream fs = new FileStream(fullPath + strFileName,
                                                  FileMode.Append,
                                                  FileAccess.Write,
                                                  FileShare.ReadWrite,
                                                  1024, true))
            {
                // Any exception while building or writing the entry is swallowed, so a failed
                // write drops that batch and never reaches the worker loop.
                try
                {
                    // m_sb is reused for every write, and setting Length to 0 clears the previous
                    // entry. Only the first line of a batch gets the timestamp. A batch
                    // "a\r\nb\r\n" becomes the stamp, two spaces, that text and one more CRLF,
                    // which leaves an empty line after each batch.
                    m_sb.Length = 0;
                    m_sb.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    m_sb.Append("  ");
                    m_sb.Append(strMsg);
                    m_sb.Append("\r\n");
                    byte[] arrBytes = Encoding.UTF8.GetBytes(m_sb.ToString());
                    fs.Write(arrBytes, 0, arrBytes.Length);
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (fs != null)
                        fs.Close();
                }
                return;
            }
        }

        /// <summary>
        /// News the thread.
        /// </summary>
        private static void NewThread()
        {
            // Starts one background loop on a thread-pool thread; the loop never exits, so that
            // pool thread stays busy for the life of the process.
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(
            (object u) =>
            {
                while (true)
                {
                    // m_tempSb and m_tempStr are static and used only by this loop.
                    m_tempSb.Length = 0;    // clear
                    if (Instance.CurrentLogCount() > 0)
                    {
                        // Writes at most MAX_WRITE_NUM (10) messages per file write. With 25
                        // queued, three passes write 10, 10 and 5. The loop does not sleep between
                        // them, because the count is still positive after the first two.
                        for (int n = 0; Instance.CurrentLogCount() > 0 && n < MAX_WRITE_NUM; n++)
                        {
                            m_tempSb.Append(Instance.GetLog());
                            m_tempSb.Append("\r\n");
                        }
                    }
                    m_tempStr = m_tempSb.ToString();
                    // An empty queue produces an empty string, so no file write happens.
                    if (!string.IsNullOrEmpty(m_tempStr))
                    {
                        Instance.WriteLog(m_tempStr, m_logPrefix);
                    }
                    if (Instance.CurrentLogCount() <= 0)
                    {
                        // Sleeps one second only once the queue is drained, so a new message can
                        // wait up to about a second before it is written.
                        System.Threading.Thread.Sleep(1000);
                    }
                }
            }));
        }

        private static LogHelper m_inst = null;
        /// <summary>
        /// Created on first access; creating it also starts the worker thread.
        /// </summary>
        public static LogHelper Instance
        {
            get{ 

                if (m_inst == null)
                {
                    m_inst = new LogHelper();
                }
                return m_inst;
            }
        }

        /// <summary>
        /// The log path.
        /// </summary>
        private string m_LogPath;
        /// <summary>
        /// Gets the log path.
        /// </summary>
        /// <value>The log path.</value>
        private string LogPath
        {
            get
            {
                return Application.persistentDataPath;
            }
        }
        
        /// <summary>
        /// The name of the m_log prefix.
        /// </summary>
        private static string m_logPrefix = "ma68";
        /// <summary>
        /// The temporary string.
        /// </summary>
        private static string m_tempStr = null;
        /// <summary>
        /// The temporary builder.
        /// </summary>
        private static StringBuilder m_tempSb = new StringBuilder();
        /// <summary>
        /// 效率更高的方式就是filestream首字节置0，清空，但是写入的时候可能会一个字节一个字节的缓冲写入需要先擦除
        /// </summary>
        private StringBuilder m_sb = new StringBuilder();

        /// <summary>
        /// Initializes a new instance of the <see cref="LogHelper"/> class.
        /// </summary>
        private LogHelper()
        {
            // Logs go to a Logs subfolder of Application.persistentDataPath, and the worker starts
            // as soon as the instance exists.
            m_LogPath = LogPath + "/Logs/";
            NewThread();
        }

	    /// <summary>
	    /// Determines whether the specified path is dir exist.
	    /// </summary>
	    /// <param name="path">Path.</param>
	    private bool isDirExist(string path)
	    {
	        return System.IO.Directory.Exists(path);
	    }
	    
	    // 日志上传
	    public void UploadLog(string path)
	    {

	    }

	}

	/// <summary>
	/// Q rcode.
	/// </summary>
	public class QRCode : MonoBehaviour
	{
		/// <summary>
		/// These static sizes are shared by every QRCode component and are what Update uses to
		/// regenerate.
		/// </summary>
		public static int m_width = 64;
		public static int m_height = 64;
	
		public static int m_frameOffSet = 4;

		private static Texture2D m_myEncoded;
		public static string mURL = "http://www.qrcode-sample.example";

		private static Dictionary<EncodeHintType, object> hints = new Dictionary<EncodeHintType, object>();
		private static Dictionary<DecodeHintType,object> decodeHints = new Dictionary<DecodeHintType, object> ();

		/// <summary>
		/// Setting a different size marks the texture dirty, so the next Update regenerates it;
		/// setting the same value leaves the flag as it was.
		/// </summary>
		public int witdh {
			get{ return m_width; }
			set{
				m_isDirty = m_isDirty || value != m_width;
				m_width = value;
			}
		}
		public int height {
			get{ return m_height; }
			set{
				m_isDirty = m_isDirty || value != m_height;
				m_height = value;
			}
		}

		/// <summary>
		/// Setting the flag here makes the first Update generate the texture.
		/// </summary>
		void Awake ()
		{
			InitData();
			m_isDirty = true;	
		}

		static void InitData()
		{
			// Filled once: UTF-8 text, a one-module margin and error correction level H. The Count
			// check stops a second call from adding the keys again, which Dictionary.Add would
			// reject with ArgumentException.
			if(hints == null || hints.Count == 0){
				hints .Add (EncodeHintType.CHARACTER_SET, "UTF-8");
				hints .Add (EncodeHintType.MARGIN, 1);
				hints .Add (EncodeHintType.ERROR_CORRECTION, ZXing.QrCode.Internal.ErrorCorrectionLevel.H);
			}
		}

		static void InitDecodeData()
		{
			if (decodeHints == null || decodeHints.Count == 0){
				decodeHints.Add(DecodeHintType.CHARACTER_SET, "UTF-8");
				decodeHints.Add (DecodeHintType.TRY_HARDER, true);
				decodeHints.Add (DecodeHintType.POSSIBLE_FORMATS, BarcodeFormat.QR_CODE);
			}
		}

		static ZXing.Common.BitMatrix bit;

		/// <summary>
		/// Generates the QR code.
		/// </summary>
		/// <returns>The QR code.</returns>
		/// <param name="url">URL.</param>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		public static Texture2D GenerateQRCode (string url, int width, int height)
		{
			InitData();
			// Encodes at the requested size and also keeps the matrix in the static bit field.
			bit = (new MultiFormatWriter()).encode(url, BarcodeFormat.QR_CODE, width, height, hints);

			Texture2D tex = new Texture2D (width, height);

			int x_len = bit.Width;
			int y_len = bit.Height;
			// Matrix cell [x, y] is written to pixel (y, x); x runs up to the matrix height and y
			// up to its width.
			for (int x = 0; x < y_len; x++) {
				for (int y = 0; y < x_len; y++) {
					if (bit[x, y]) {
						tex.SetPixel(y, x, Color.black);
					} else {
						tex.SetPixel(y, x, Color.white);
					}
				}
			}
			// Apply uploads the SetPixel changes; without it, the texture keeps showing its
			// initial contents.
			tex.Apply ();

			return tex;
		}

		/// <summary>
		/// Generates the QR code with logo.
		/// </summary>
		/// <returns>alpha 0 transprant</returns>
		/// <param name="url">URL.</param>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		/// <param name="logoRes">Logo resource path.</param>
		public static Texture2D GenerateQRCodeWithLogo(string url,int width, int height,string logoRes)
		{
			// Returns null after logging an error when logoRes is empty or the logo fails to load,
			// so callers must check for null.
			if (string.IsNullOrEmpty (logoRes)) {
				LogHelper.Error ("GenerateQRCodeWithLogo logores Path is null");
				return null;
			}
			InitData();
			bit = (new MultiFormatWriter()).encode(url, BarcodeFormat.QR_CODE, width, height, hints);

			Texture2D tex = new Texture2D (width, height);

			int x_len = bit.Width;
			int y_len = bit.Height;

			int mid_x = x_len / 2;
			int mid_y = y_len / 2;

			// The logo takes a fifth of each side: for 200 by 200 it is 40 by 40 with half sizes
			// of 20. With a 200-wide matrix whose middle is 100, the strict bounds below cover
			// indices 81 to 119 on each axis.
			int logoWidth = width / 5;
			int logoHeight = height / 5;

			Texture2D logo_tex = JalvoNex.CapturesUtils.LoadTexture (logoRes);
			if (logo_tex == null) {
				LogHelper.Error ("Could not load res :" + logoRes);
				return null;
			} else {
				// The loaded logo is passed to TextureScale.Bilinear with the target size before
				// its pixels are sampled below.
				TextureScale.Bilinear (logo_tex, logoWidth, logoHeight);
			}
			int mid_logo_w = logoWidth / 2;
			int mid_logo_h = logoHeight / 2;

			for (int x = 0; x < y_len; x++) {
				for (int y = 0; y < x_len; y++) {
					if(x > mid_x - mid_logo_w && x < mid_x + mid_logo_w && y >(mid_y - mid_logo_h) && y < mid_y + mid_logo_h){
						// The offsets map the covered square onto the logo, so in the 200 by 200
						// example x = 81 reads logo column 1.
						tex.SetPixel(x, y, logo_tex.GetPixel(x - mid_x + mid_logo_w,y - mid_y + mid_logo_h));
					}
					else if (bit[x, y]) {
						tex.SetPixel(x, y, Color.black);
					} else {
						tex.SetPixel(x, y, Color.white);
					}
				}
			}
			tex.Apply ();
			
			return tex;
		}

		/// <summary>
		/// Returns an empty string, after logging a warning, when no QR code is recognized.
		/// </summary>
		public static string decodeQRCode(Texture2D tex)
		{
			string data = "";
			Result obj = decode(tex);
			if (obj == null) {
				LogHelper.Waring("can not recognize the qrcode!");
			} else {
				data = obj.Text;
			}
			return data;
		}

		private static Result decode(Texture2D tex)
		{
			InitDecodeData();
			// Reads mip level 0 as Color32 pixels, which requires the texture to be readable for
			// GetPixels32.
			BinaryBitmap binaryBitmap = new BinaryBitmap (new HybridBinarizer(new Color32LuminanceSource(tex.GetPixels32(0),tex.width,tex.height)));
			QRCodeReader reader = new QRCodeReader ();
			// Any decoder exception is logged and reported as null, which decodeQRCode turns into
			// an empty string.
			try{
				return reader.decode(binaryBitmap,decodeHints);
			}catch(Exception e){
				LogHelper.Error(e.Message);
			}
			return null;
		}
		public bool m_isDirty = false;
		
		void Update ()
		{
			// Regenerates only after Awake or a size change; changing mURL alone does not set the
			// flag.
			if (m_isDirty) {
				m_myEncoded = GenerateQRCode (mURL, m_width, m_height);
				m_isDirty = false;
			}
		}

		void OnGUI ()
		{
			// Draws the texture at a fixed screen position, using the static size, on every GUI
			// event.
			GUI.DrawTexture (new Rect (100, 400, m_width, m_height), m_myEncoded);
		}
		
		public static string m_logo_file_name = "images/icon/icon_80";
	}

	public class WWWLoadRes : MonoBehaviour
	{
		/// <summary>
		/// Set in Awake, so GetInstance returns null until some WWWLoadRes has woken, and returns
		/// whichever one woke most recently.
		/// </summary>
		static WWWLoadRes m_Inst;

		public static WWWLoadRes GetInstance()
		{
			return m_Inst;
		}

		void Awake()
		{
			m_Inst = this;
		}

		public void LoadTexture(string path,Action<UnityEngine.Object> callBack = null)
		{
			StartCoroutine (LoadFromPerssistTexture(path,callBack));
		}

		IEnumerator LoadFromPerssistTexture (string path,Action<UnityEngine.Object> callBack = null){
			
			path = "file:///" + path;
			WWW www = new WWW (path);
			
			// Resumes once the load finishes, then passes the texture to the callback if one was
			// given.
			yield return www;
			Texture2D t2d = www.texture as Texture2D;

			if (callBack != null) {
				callBack (t2d);
			}
		}
	}
