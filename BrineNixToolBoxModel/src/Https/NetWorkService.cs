using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;
using BrineNix.ToolBox.Common;
using BrineNix.ToolBox.Model.Data;
using BrineNix.ToolBox.Model.Entity;

namespace BrineNix.ToolBox.Https
{
    /// <summary>
    /// 登录服务: the sign-in client over the product's server. Each call fills or reads the
    /// LoginResult it was given.
    /// </summary>
    public class NetWorkService
    {
        private static JavaScriptSerializer _serializer = new JavaScriptSerializer();
        private readonly LoginResult _loginResult;

        public NetWorkService(LoginResult loginResult)
        {
            _loginResult = loginResult;
        }

        /// <summary>
        /// 登录: copies the reply into the LoginResult; on success its Data holds the token that
        /// GetUserInfo uses.
        /// </summary>
        public void Login(string userName, string password, string type)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("userName", userName);
            parameters.Add("password", password);
            parameters.Add("type", type);
            LoginResult reply = Post<LoginResult>(ApiUrl("SMPDomain_API", "/user/login"), parameters);
            _loginResult.Success = reply.Success;
            _loginResult.Message = reply.Message;
            _loginResult.Data = reply.Data;
            _loginResult.Tools = reply.Tools;
            _loginResult.Developer = reply.Developer;
            _loginResult.Log = reply.Log;
            _loginResult.Notice = reply.Notice;
            _loginResult.Is_developer = reply.Is_developer;
            _loginResult.status = reply.status;
            _loginResult.Url = reply.Url;
        }

        /// <summary>
        /// 获取登录用户信息: fills Data with the signed-in user, keeping its token; does nothing
        /// when the login did not succeed.
        /// </summary>
        public void GetUserInfo()
        {
            if (!_loginResult.Success || _loginResult.Data == null)
            {
                return;
            }
            var parameters = new Dictionary<string, string>();
            parameters.Add("auth_token", _loginResult.Data.Token);
            User user = Post<User>(ApiUrl("SMPDomain_API", "/user/info"), parameters);
            user.Token = _loginResult.Data.Token;
            _loginResult.Data = user;
        }

        /// <summary>
        /// 退出登录
        /// </summary>
        public bool SignOut(string userName)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("userName", userName);
            return Post<LoginResult>(ApiUrl("SMPDomain_API", "/user/signout"), parameters).Success;
        }

        /// <summary>
        /// 获取用户信息
        /// </summary>
        public User GetUserModel(Guid userId)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("id", userId.ToString());
            return Post<User>(ApiUrl("SMPDomain_API", "/user/model"), parameters);
        }

        /// <summary>
        /// 二维码状态: Success stays empty until the code is confirmed.
        /// </summary>
        public QRCodeResult GetQRCodeState(QRCodeData codeObj)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("code", codeObj.code);
            return Post<QRCodeResult>(ApiUrl("getQRCodeUri", "/getQRcodeState"), parameters);
        }

        private static string ApiUrl(string key, string path)
        {
            return EncryptHelper.Decrypt(ConfigurationManager.AppSettings[key]) + path;
        }

        private static T Post<T>(string url, Dictionary<string, string> parameters)
        {
            using (HttpWebResponse response = HttpHelper.PostHttpResponse(url, null, parameters, null, null))
            using (var sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return _serializer.Deserialize<T>(sr.ReadToEnd());
            }
        }
    }
}
