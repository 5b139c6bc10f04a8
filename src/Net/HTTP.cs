/*
 * Sends JSON requests to one configured endpoint with UnityWebRequest, and at startup reports a
 * level statistic for this device. Send wraps an RPC value and a request object into a JSON object
 * and runs SendData as a coroutine on this component. SendData posts that object and maps the
 * reply's msgs field onto the caller's response type. Response classes derive from ResponseData,
 * so a network failure can be reported through the same callback by setting error.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;

namespace Net
{
    /// <summary>
    /// 网络请求管理器
    /// </summary>
    public class HTTP : MonoSingleton<HTTP>
    {
        [SerializeField] private string url = "https://stats.example/api/Statical/index";
        /// <summary>
        /// Request timeout in seconds, applied to each request.
        /// </summary>
        public int timeOut = 5;
        /// <summary>
        /// Sent as startLevel in the startup statistic.
        /// </summary>
        private string level = "1";

        void Start()
        {
            MyStatisticsLevel();
        }

        public IEnumerator SendData<T>(string data, Action<T> callback = null) where T : ResponseData, new()
        {
            using (UnityWebRequest request = new UnityWebRequest(url, "POST"))
            {
                request.timeout = timeOut;
                byte[] bytes = Encoding.Default.GetBytes(data);
                request.uploadHandler = new UploadHandlerRaw(bytes);
                request.downloadHandler = new DownloadHandlerBuffer();
                request.SetRequestHeader("Content-Type", "application/json");
                // The coroutine resumes here once the request completes or times out.
                yield return request.SendWebRequest();
                // A network failure yields a new T with only error set. Nothing is reported when
                // no callback was given.
                if (request.isNetworkError)
                {
                    if (callback != null)
                    {
                        T outData = new T();
                        outData.error = request.error;
                        callback(outData);
                    }
                }
                else
                {
                    // A status other than 200, including HTTP error codes, or a reply without a
                    // msgs key ends without calling the callback.
                    if (request.responseCode == 200 && callback != null)
                    {
                        JsonData reply = LitJson.JsonMapper.ToObject(request.downloadHandler.text);
                        if (reply.Keys.Contains("msgs"))
                        {
                            // Only the msgs object is mapped, so T's fields must match its keys;
                            // error stays unset unless msgs carries it.
                            T result = LitJson.JsonMapper.ToObject<T>(reply["msgs"].ToJson());
                            callback(result);
                        }
                    }
                }
            }
        }

        public void Send<T>(RPC rpc, RequestData requestData, Action<T> callback = null) where T : ResponseData, new()
        {
            // The request body is a JSON object with an rpc key and a msgs key holding the
            // request's fields.
            Dictionary<string, object> json = new Dictionary<string, object>
            {
                { "rpc", rpc },
                { "msgs", requestData }
            };
            StartCoroutine(SendData(LitJson.JsonMapper.ToJson(json), callback));
        }

        /// <summary>
        /// 统计关卡
        /// </summary>
        public void MyStatisticsLevel()
        {
            // This is the Unix epoch in local time, so subtracting it from the local DateTime.Now
            // gives elapsed milliseconds since the epoch, rounded to a whole number.
            DateTime startTime = TimeZoneInfo.ConvertTimeFromUtc(new DateTime(1970, 1, 1, 0, 0, 0, 0), TimeZoneInfo.Local);

            // This timestamp is computed separately from the request's own, so the two can differ
            // by the time between the two calls.
            MonoSingleton<UIManager>.instance.timeStamp =
                ((long)Math.Round((DateTime.Now - startTime).TotalMilliseconds, MidpointRounding.AwayFromZero)).ToString();
            
            // finishLevel and failLevel stay "-1", and startLevel is overwritten with level below.
            LevelRequest levelRequest = new LevelRequest
            {
                deviceId = SystemInfo.deviceUniqueIdentifier,
                startLevel = "-1",
                finishLevel = "-1",
                failLevel = "-1",
                timeStamp = ((long)Math.Round((DateTime.Now - startTime).TotalMilliseconds, MidpointRounding.AwayFromZero)).ToString()
            };
            // Keeps the "ios" default set in LevelRequest on iOS; any other device reports as android.
            levelRequest.deviceType = Application.platform == RuntimePlatform.IPhonePlayer ? "ios" : "android";
            levelRequest.startLevel = level;

            HTTP.instance.Send(RPC.RPCLevel, levelRequest, (LevelResponse data) =>
            {
                bool iserror = string.IsNullOrEmpty(data.error);
            });
        }
    }

    #region 基础数据类型

    /// <summary>
    /// Base for each response type; SendData sets error when the request fails at the network
    /// level.
    /// </summary>
    public class ResponseData
    {
        public string error;
    }

    /// <summary>
    /// An empty base type, so that Send accepts any request class.
    /// </summary>
    public class RequestData
    {
    }

    #endregion

    #region Login

    public class LoginRequest : RequestData
    {
        public string id;
        public string avatarUrl;
        public string nickName;
    }

    public class LoginResponse : ResponseData
    {
        public string id;
    }

    #endregion

    #region Rank

    public class RankRequest : RequestData
    {
        public string id;
    }

    public class RankResponse : ResponseData
    {
        public List<RankInfo> rankInfos;
        public int selfRankIndex;
    }

    #endregion

    #region Level

    public class LevelRequest : RequestData
    {
        public string deviceId;
        public int gameId = 10015;
        public string deviceType = "ios";
        public string startLevel = "-1";
        public string finishLevel = "-1";
        public string failLevel = "-1";
        public string timeStamp = "-1";
    }

    public class LevelResponse : ResponseData
    {
        public string deviceID;
    }

    #endregion
}
