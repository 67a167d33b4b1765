/*
 * Static async wrappers that run blocking user and QR-code network calls on the thread pool
 * through Task.Run. Most of them hand off to a NetWorkService method. GetQRCodeImage instead posts
 * directly to a URL decrypted from app settings and turns the JSON reply into a QRCodeData.
 */
using System;
using System.Threading.Tasks;
using BrineNix.ToolBox.Model.Data;
using BrineNix.ToolBox.Model.Entity;
using System.Collections.Generic;
using BrineNix.ToolBox.Https;
using System.Web.Script.Serialization;
using System.IO;
using System.Text;
using System.Net;
using System.Configuration;
using BrineNix.ToolBox.Common;

namespace BrineNix.ToolBox.Model.Repository
{
    public class UserRepository
    {
        /// <summary>
        /// Shared deserializer used only by GetQRCodeImage to read the QR-code JSON reply.
        /// </summary>
        private static JavaScriptSerializer _serializer = new JavaScriptSerializer();
        public static async Task<LoginResult> GetUserId(string userName,string password,string type)
        {
            var userObj = await Task.Run(() =>
              {
                  // Both NetWorkService instances below wrap this same object, so the login call
                  // runs first and GetUserInfo second, and the object they fill is what gets
                  // returned.
                  var loginObj = new LoginResult();
                  //登录日志插入
                  new NetWorkService(loginObj).Login(userName, password, type);

                  //获取登录用户信息
                  new NetWorkService(loginObj).GetUserInfo();

                  return loginObj;
              });

            return userObj;
          }

        public static async Task<bool> UserSignOut(string userName)
        {
           
            var signOutResult = await Task.Run(() =>
            {
                // No LoginResult is supplied here, so the service is built with null.
                return new NetWorkService(null).SignOut(userName);
            });

            return signOutResult;
        }

        public static async Task<User> GetUserModel(Guid userId)
        {
            var userModel = await Task.Run(() =>
            {
                return new NetWorkService(null).GetUserModel(userId);
            });
            return userModel;
        }

        public static async Task<QRCodeData> GetQRCodeImage()
        {
            var qrCodeObj = await Task.Run(() =>
            {
                // The app setting holds an encrypted base address, which is decrypted before the
                // path is appended.
                var ugauri = EncryptHelper.Decrypt(ConfigurationManager.AppSettings["getQRCodeUri"]) + "/getQRcode";
                var currentParameters = new Dictionary<string, string>();
                currentParameters.Add("Content-Type", "application/json");
                HttpWebResponse chttpResponse = HttpHelper.PostHttpResponse(ugauri, null, currentParameters, null, null);
                using (var stream = new StreamReader(chttpResponse.GetResponseStream(), Encoding.UTF8))
                {
                    var responseValue = stream.ReadToEnd();
                    var qrCodeData = _serializer.Deserialize<QRCodeData>(responseValue);
                    // The reply counts only when both code and png_url are non-blank, so callers
                    // get null otherwise and must check for it.
                    if (!string.IsNullOrWhiteSpace(qrCodeData.code) && !string.IsNullOrWhiteSpace(qrCodeData.png_url))
                    {
                        return qrCodeData;
                    }
                    return null;
                }
            });
            return qrCodeObj;
        }
        public static async Task<QRCodeResult> GetQRCodeState(QRCodeData codeObj)
        {
            var qrCodeStatus = await Task.Run(() =>
            {
                // The given QRCodeData is passed unchanged to the service on a worker thread.
                return new NetWorkService(null).GetQRCodeState(codeObj);
            });
            return qrCodeStatus;
        }

       
    }
}
