/*
 * Handles nearby-player results sent back by the platform SDK and asks the game server for details
 * on the players found. A single lazily created instance receives iOS results through
 * OnIOSGetNearby, which goes to JsonParse and then ParseResults. It receives Android results
 * through OnExtendFuncCall, which goes to ParseJson; ParseJson dispatches on "methodId" and hands
 * "getNearby" payloads to the same ParseResults. ParseResults collects each result's role id and
 * passes the list to RequestPlayerInfoTask, which runs a network task as a coroutine. GetNearBy
 * separately stores a game id and server URL and starts a token task whose result is only logged.
 */
using UnityEngine;
using NtUniSdk.Unity3d;
using System.Collections.Generic;
using System.Text;
using LitJson;
using Wizard;


/// <summary>
/// 获取附近的人统一接口
/// </summary>

namespace Location
{
    public class ZenvalorLocationMgr
    {
        //单例
        private static ZenvalorLocationMgr m_inst = null;
        /// <summary>
        /// Set by GetNearBy just before its token request starts.
        /// </summary>
        private string m_GameId;
        private string m_serverUrl;
        public static ZenvalorLocationMgr GetInstance()
        {
            // The first call creates the instance, and every later call returns that same object.
            if (m_inst == null)
            {
                m_inst = new Location.ZenvalorLocationMgr();
            }
            return m_inst;
        }

        /// <summary>
        /// UpdatePlayerInfoList builds one of these per JSON element: uid comes from "viewer_id"
        /// and userName from "name".
        /// </summary>
        public class LocationPlayerInfo
        {
            public int uid;
            public string userName;
        }


        private string mStringToken="";

        /// <summary>
        /// UpdatePlayerInfoList replaces the whole contents on each call rather than merging.
        /// </summary>
        private List<LocationPlayerInfo> mList = new List<LocationPlayerInfo>();
        /// <summary>
        /// Sets the string token.
        /// </summary>
        /// <param name="str">String.</param>
        public void SetToken(string str)
        {
            Log("GetToeken :" + str);

            mStringToken = str;
        }

        /// <summary>
        /// Updates the player info list.
        /// </summary>
        /// <param name="data">Data.</param>
        public void UpdatePlayerInfoList(JsonData data)
        {
            StringBuilder sb = new StringBuilder();

            // Cleared first so the list holds only the latest response, and an empty array leaves
            // it empty. Each element must have both "viewer_id" and "name".
            mList.Clear();
            for (int i = 0; i < data.Count; i++)
            {
                sb.Append("\n " + i);
                sb.Append("uid :" + data[i]["viewer_id"].ToString() + "\n");
                sb.Append("name :" + data[i]["name"].ToString() + "\n");
                LocationPlayerInfo obj = new LocationPlayerInfo();
                // int.Parse throws on non-integer text or on a value outside the int range. A
                // throw partway through leaves mList holding only the entries added before it.
                obj.uid = int.Parse(data[i]["viewer_id"].ToString());
                obj.userName = data[i]["name"].ToString();
                mList.Add(obj);
            }
            Log("player info:" + sb.ToString());
        }

        public void RequestPlayerInfoTask(List<string> list)
        {
            // An empty list returns before any task is created, so no request goes out when a
            // search finds nobody.
            if (list.Count == 0)
            {
                Log("RequestPlayerInfoTask List is Empty ");
                return;
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < list.Count; i++)
            {
                sb.Append("\t  id:" + list[i]);
            }
            Log(sb.ToString());
          

            // The role ids go to the task as an array. This class is not a MonoBehaviour, so the
            // coroutine is hosted on UIManager's instance.
            ZenvalorLocationPlayerInfoTask task = new ZenvalorLocationPlayerInfoTask();
            task.SetParameter(list.ToArray());
            UIManager.GetInstance().StartCoroutine(Cute.Toolbox.NetworkManager.Connect( task, (resultCode) =>
            {
                this.OnGetPlayerInfoListSuccess(resultCode);
            },
            null,
            (int resultCode) =>
            {
                this.OnGetPlayerInfoListFail(resultCode);
            }
            , true, false, true, true));

        }


        void OnGetPlayerInfoListSuccess(Cute.NetworkTask.ResultCode resultCode)
        {
            
        }

        void OnGetPlayerInfoListFail(int resultCode)
        {
            
        }





        /// <summary>
        /// 获取当前位置
        /// </summary>
        public void GetCurrentLocation()
        {
        }

        /// <summary>
        /// 获取附近的人
        /// </summary>
        public void GetNearBy(string gameId, string token,string serverUrl)
        {
            // The gameId and serverUrl are stored before the request starts; the token parameter
            // is not passed on to the task.
            ZenvalorLocationTokenTask task = new ZenvalorLocationTokenTask();
            m_GameId = gameId;
            m_serverUrl = serverUrl;
            UIManager.GetInstance().StartCoroutine(Cute.Toolbox.NetworkManager.Connect( task, (resultCode) =>
            {
                this.OnGetTokenSucess(resultCode);
            },
            null,
            (int resultCode) =>
            {
                this.OnGetTokenFail(resultCode);
            }
            , true, false, true, true));
        }

        void OnGetTokenSucess(Cute.NetworkTask.ResultCode resultCode)
        {
            Log("GetToeken succcess:" + resultCode.ToString());
        }

        void OnGetTokenFail(int resultCode)
        {
            Log("GetToeken fail:" + resultCode.ToString());
        }

        #region iOS地理位置回调

        public void OnIOSGetLocation( int code, string json) {
            string logTemp = "OnIOSGetLocation code,json:" + code.ToString() + "," + json;
            Log( logTemp );
            // A null or empty payload is ignored without logging an error.
            if ( !string.IsNullOrEmpty( json ) ) {
                JsonData jd = JsonMapper.ToObject( json );

                // The key is checked before it is indexed. An error code of "1" logs
                // "NT_ERROR_MSG" and stops, so no coordinates are read.
                if ( jd.Keys.Contains( "NT_ERROR_CODE" ) && jd["NT_ERROR_CODE"].ToString( ).Equals( "1" ) ) {
                
                    Log( jd["NT_ERROR_MSG"].ToString( ) );
                    return;
                }
                
                // Only "lat" is checked, but "log" is read as well, so a payload with "lat" must
                // also carry "log".
                if ( jd.Keys.Contains( "lat" ) ) {
                    float lat = float.Parse( jd["lat"].ToString( ) );
                    float log = float.Parse( jd["log"].ToString( ) );
                    Log( "当前经纬度：" + lat.ToString( ) + "," + log.ToString( ) );
                }
            }
        }
        #endregion

        #region iOS获取附近的人回调
        /// <summary>
        /// ios获取获取附近的人返回结果
        /// </summary>
        /// <param name="code">Code.</param>
        /// <param name="json">Json.</param>
        public void OnIOSGetNearby(int code, string json)
        {
            string logTemp = "OnIOSGetNearby code,json:" + code.ToString() + "," + json;
            Log(logTemp);
            // The raw iOS payload is expected to have a top-level "results" array; there is no
            // "methodId" wrapper as on Android.
            JsonParse(json);
        
        }
        #endregion

        #region Android获取附近的人回调
        /// <summary>
        ///获取获取附近的人返回结果
        /// </summary>
        /// <param name="code">Code.</param>
        /// <param name="json">Json.</param>
        public void OnExtendFuncCall(int code, string json)
        {
            string logTemp = "OnExtendFuncCall code,json:" + code.ToString()+","+json;
            Log(logTemp);
            // The Android payload is wrapped with a "methodId" that ParseJson uses to pick the
            // handler.
            ParseJson( json);
        }
        #endregion

        #region 解析
        void JsonParse(string json)
        {
            if ( !string.IsNullOrEmpty(json) )
            {
                JsonData jd = JsonMapper.ToObject(json);
                // "results" is read without a key check, unlike the Android path in ParseJson.
                JsonData               results = jd[ "results" ];

                ParseResults( results );
            }
        }

        void ParseResults( JsonData results)
        {
            if ( results != null ) {
                StringBuilder sb = new StringBuilder( );
                List<string> list = new List<string>( );
                // Every element must have user.uid, user.udid, user.roleid, location.lat,
                // location.log and distance, but only roleid is kept. For example, results with
                // roleids "101" and "205" produce the request list ["101","205"]. An empty array
                // produces an empty list, which RequestPlayerInfoTask drops.
                for ( int i = 0;i < results.Count;i++ ) {
                    sb.Append( "\n " + i );
                    sb.Append( "uid :" + results[i]["user"]["uid"].ToString( ) + "\n" );

                    sb.Append( "udid :" + results[i]["user"]["udid"].ToString( ) + "\n" );

                    sb.Append( "roleId :" + results[i]["user"]["roleid"].ToString( ) + "\n" );

                    sb.Append( "lat :" + results[i]["location"]["lat"].ToString( ) + "\n" );

                    sb.Append( "log :" + results[i]["location"]["log"].ToString( ) + "\n" );

                    sb.Append( "distance :" + results[i]["distance"].ToString( ) + "\n" );
                    list.Add( results[i]["user"]["roleid"].ToString( ) );
                }
                Log( sb.ToString( ) );
                RequestPlayerInfoTask( list );
            } else {
                Log( "results are null" );
            }
        }

        void ParseJson(string json)
        {
            if ( !string.IsNullOrEmpty( json ) ) {
                JsonData jd = JsonMapper.ToObject( json );
                   

                // A payload without "methodId", or with a value other than the three handled here,
                // is ignored.
                if ( jd.Keys.Contains( "methodId" ) )
                {
                    string methodId = jd[ "methodId" ].ToString( );
                    if ( methodId.Equals( "getNearby" ) )
                    {
                        if ( jd.Keys.Contains( "results" ) ) {

                            JsonData results = jd[ "results" ];
                            ParseResults( results );
                        } else {
                            Log( "jsondata no results param" );
                        }
                    }
                    else if ( methodId.Equals( "getLocation" ) )
                    {
                        // The "getLocation" payload must contain location.lat, location.log and
                        // location.addr; the values are only logged.
                        float lat = float.Parse( jd[ "location" ]["lat"].ToString( ) );
                        float log = float.Parse( jd[ "location" ]["log"].ToString( ) );
                        string adr = jd[ "location" ]["addr"].ToString( );
                        Log( "当前经纬度：" + lat.ToString( ) + "," + log.ToString() + ",坐标：" + adr);
                    }
                    else if ( methodId.Equals( "aiDetectRefresh" ) )
                    {
                        // "aiDetectRefresh" calls SoftwareReset.exec unless the current scene is
                        // Title; the log line runs in both cases.
                        if(UIManager.GetInstance().GetCurrentScene()!= UIManager.ViewScene.Title)
                        {
                                SoftwareReset.exec( null, false );
                        }
                        Log( "methodId：aiDetectRefresh");
                               
                    }
               }
            }
        }


        #endregion

        //Log
        void Log(string msg)
        {
        }
    }
}
