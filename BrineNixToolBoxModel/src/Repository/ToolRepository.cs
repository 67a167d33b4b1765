/*
 * Runs blocking HTTP requests to a service on background tasks and saves a tool history list to a
 * local file. Each remote method wraps HttpHelper.ExecuteScalar in TaskEx.Run, passing WCF.Url, an
 * operation from WCF, the shared serializer and its own arguments, and returns the typed result.
 * SaveHistory and LoadHistory form a pair over the same History file in the current directory:
 * SaveHistory serializes to JSON, runs it through EncryptHelper.Encrypt and writes it as GBK.
 * LoadHistory reverses those steps in the same order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Threading.Tasks;
using System.Web.Script.Serialization;

using BrineNix.ToolBox.Model.Data;
using BrineNix.ToolBox.Model.Entity;
using BrineNix.ToolBox.Common;


namespace BrineNix.ToolBox.Model.Repository
{
    public class ToolRepository
    {
        /// <summary>
        /// One serializer instance is shared by every method, including calls running on
        /// thread-pool tasks.
        /// </summary>
        static JavaScriptSerializer jss = new JavaScriptSerializer();
        /// <summary>
        /// 获取所有工具
        /// </summary>
        /// <param name="token">客户端唯一标识符</param>
        /// <returns>所有工具信息</returns>
        public async static Task<ToolKits> GetAllTool(string token)
        {
            // TaskEx.Run moves the synchronous HTTP call off the caller's thread, so awaiting
            // callers are not blocked while the request runs.
            return await TaskEx.Run(() =>
            {
                ToolKits tkList = HttpHelper.ExecuteScalar<ToolKits>
                    (WCF.Url, WCF.GetAllTool,jss,token);
                return tkList;
            });
        }
        /// <summary>
        /// 读取历史记录文件
        /// </summary>
        /// <returns>返回读取到的数据，如果没有数据返回空列表</returns>
        public async static Task<List<Tool>> LoadHistory()
        {
            List<Tool> tlist = new List<Tool>();
            // The path depends on the process's current directory and must match the one built in
            // SaveHistory, or saved history will not be found.
            string path = Environment.CurrentDirectory + @"\History";
            FileInfo fi = new FileInfo(path);
            // If the file is missing, the empty list created above is returned unchanged.
            if (fi.Exists)
            {
                //读取文件中数据，并将数据反序列化为历史Tool列表
                try
                {
                    // Any exception from opening, decrypting or deserializing is swallowed, so
                    // callers get the empty list instead of an error. GBK must match the encoding
                    // SaveHistory writes with.
                    using (StreamReader sr = new StreamReader(path, Encoding.GetEncoding("GBK")))
                    {
                        string encryptContent = await sr.ReadToEndAsync();
                        string content =EncryptHelper.Decrypt(encryptContent);
                        // tlist is replaced only after decryption and deserialization both
                        // succeed, so a failure partway through leaves it empty.
                        tlist = jss.Deserialize<List<Tool>>(content);
                    }
                }
                catch { }                    
            }
            return tlist;
        }
        /// <summary>
        /// 写入历史记录
        /// </summary>
        /// <param name="tools">要保存的历史记录</param>
        public static void SaveHistory(List<Tool> tools)
        {            
            // Unlike LoadHistory, this method is synchronous and lets I/O and encryption
            // exceptions reach the caller.
            string path = Environment.CurrentDirectory + @"\History";
            //将要写入的数据，序列化成json字符串，写道文件中
            string json = jss.Serialize(tools);
            string encryptContent = EncryptHelper.Encrypt(json);            
            // Passing false overwrites the file, so each save replaces the whole history rather
            // than adding to it.
            using (StreamWriter sw = new StreamWriter(path, false, Encoding.GetEncoding("GBK")))
            {
                // WriteLine adds a line break after the content; LoadHistory reads it back with
                // ReadToEnd and passes it to Decrypt.
                sw.WriteLine(encryptContent);
            }
        }
        /// <summary>
        /// 获取工具详情
        /// </summary>
        /// <param name="toolId">工具TID</param>
        /// <returns>工具详细信息</returns>
        public async static Task<ToolDetails> GetToolDetails(string toolId)
        {
            return await TaskEx.Run(() =>
            {
                ToolDetails toolDetails = HttpHelper.ExecuteScalar<ToolDetails>
                                          (WCF.Url, WCF.GetToolDetails, jss, toolId);
                return toolDetails;
            });
        }
        /// <summary>
        /// 获取客户端唯一标识符
        /// </summary>
        /// <returns>返回客户端唯一标识符</returns>
        public async static Task<ClientTokenResult> GetClientToken(string token)
        {
            return await TaskEx.Run(() =>
            {
                // The token argument is forwarded unchanged to ExecuteScalar after the serializer.
                ClientTokenResult result = HttpHelper.ExecuteScalar<ClientTokenResult> (WCF.Url, 
                    WCF.GetClientToken, 
                    jss, 
                    token);
                return result;
            });
        }
        /// <summary>
        /// 发送客户端错误日志
        /// </summary>
        /// <param name="token">机器唯一标识符</param>
        /// <param name="msg">发生的错误信息</param>
        /// <returns>返回错误上报服务器结果</returns>
        public async static Task<ClientTokenResult> SendError(string token,string msg)
        {
            return await TaskEx.Run(() =>
            {
                // Both token and msg are forwarded, in that order, after the serializer.
                ClientTokenResult result = HttpHelper.ExecuteScalar<ClientTokenResult>
                                            (WCF.Url,
                                            WCF.SendError,
                                            jss,
                                            token,msg);
                return result;
            });
        }
        /// <summary>
        /// 获取题库工具错误信息
        /// </summary>
        /// <param name="token">客户端唯一标识符</param>
        /// <param name="usingId">客户端使用ID</param>
        /// <param name="toolTID">工具知识树ID</param>
        /// <returns>题库工具错误信息结果</returns>
        public async static Task<ToolCodeResult> GetErrorInfo(string token,string usingId,string toolTID)
        {
            return await TaskEx.Run(() =>
            {
                // The three identifiers are forwarded in the order token, usingId, toolTID.
                ToolCodeResult result = HttpHelper.ExecuteScalar<ToolCodeResult>
                                            (WCF.Url,
                                            WCF.ErrorInfo,
                                            jss,
                                            token, usingId, toolTID);
                return result;
            });
        }
    }
}
