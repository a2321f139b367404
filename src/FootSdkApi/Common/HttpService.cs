/*
 * Sends HTTP requests to the server at CommonData.Url and hands the response body back to the
 * caller as a string, or as an OpResult for PUT. Plain GET and JSON POST calls go through
 * RestSharp. Multipart form uploads of fields and files are assembled by hand on HttpWebRequest.
 * Every method times its call with a Stopwatch and logs the URL, the elapsed milliseconds and the
 * body. Every method catches its own exceptions, so a failure reaches the caller as the exception
 * message where a body was expected, or as an OpResult carrying OpResultCode.Error.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Diagnostics;
using System.Collections.Specialized;
using RestSharp;
using Newtonsoft.Json.Linq;
using Foot_cmd.Common;
using NordevikSdk;
using Newtonsoft.Json;
using System.Collections.Generic;
using RestSharp.Authenticators;

namespace FootSdkApi.Common
{
    /// <summary>
    /// Stateless static helper. Each call builds its own client or request, so calls share nothing
    /// but the base address in CommonData.Url and the public field below.
    /// </summary>
    public class HttpService
    {
        /// <summary>
        /// Seeds the result variable in BatchPostRestArr before any request is made. Once the
        /// response body is read, that variable is overwritten with the body.
        /// </summary>
        public static string retEmptyString = "{\"ret\":\"timeOut\"}";
        /// <summary>
        /// Matches the signature of the .NET certificate-validation callback. It returns true only
        /// when the TLS handshake reported no policy errors at all, so any chain, name or
        /// availability problem rejects the certificate.
        /// </summary>
        public static bool CheckValidationResult(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                                                   System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors errors)
        { //只接受有效证书
            return errors == System.Net.Security.SslPolicyErrors.None;
        }

        //获取API数据集
        public static string GetRest(string url, List<KeyValuePair<string, string>> paramArray, string authorization = "",int Timeout = CommonData.commonTimeOut)
        {
            // Builds a RestSharp GET against CommonData.Url plus the relative url, adds an
            // optional Bearer token, and adds each key/value pair as a request parameter. It then
            // returns response.Data from Execute<string>. A call with an empty authorization
            // string sends no Authorization header.
            try
            {
                System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch(); //创建一个计时器
                watch.Start(); //开始计时

                // A new RestClient is created on every call, so changing CommonData.Url takes
                // effect on the next request without any reset.
                RestClient client = new RestClient(CommonData.Url);
                RestRequest request = new RestRequest(url, Method.GET);
                request.AddHeader("Content-Type", "application/json-patch+json");
                request.UseDefaultCredentials = true;
                if (!string.IsNullOrEmpty(authorization))
                {
                    request.AddHeader("Authorization", "Bearer " + authorization);
                }

                // Timeout is in seconds and the RestSharp and socket settings take milliseconds,
                // so Timeout = 30 becomes 30000. It is applied to both the client and the request,
                // and to both the overall and the read/write timeouts.
                client.Timeout = Timeout * 1000;
                client.ReadWriteTimeout = Timeout * 1000;
                request.Timeout = Timeout * 1000;
                request.ReadWriteTimeout = Timeout * 1000;
                // RestSharp places parameters on a GET in the query string, so the pairs become
                // ?key=value&…. Duplicate keys are each added, and paramArray must not be null or
                // the loop throws into the catch.
                foreach (var item in paramArray)
                {
                    request.AddParameter(item.Key, item.Value);
                }
                // The Stopwatch covers client setup as well as the network round trip, so the
                // logged milliseconds are the whole call.
                IRestResponse<string> response = client.Execute<string>(request);
                watch.Stop(); //停止计时

                Log.Info("GetRest end: " + url, "---" + watch.ElapsedMilliseconds + "---"+ response.Data);
                Console.WriteLine("GetRest end " + url + "---" + watch.ElapsedMilliseconds + "---" );
                return response.Data;
            }
            catch (Exception ex)
            {
                // The exception text is returned in place of a body, so callers that parse the
                // result as JSON receive this message text instead.
                Log.Error("HttpService GetRest", "Thread - caught ThreadAbortException - resetting.");
                Log.Error("Exception message: ", ex.Message + ex.StackTrace);

                Console.WriteLine("Exception message GetRest: " + ex.Message + ex.StackTrace);
                return ex.Message;
            }

        }
        //获取URL数据集              
        public static string PostRest(string url, string json, string authorization = "", int Timeout = CommonData.commonTimeOut)
        {
            // Same pattern as GetRest, but as a POST. The json string is the raw request body
            // under application/json, and the same timeout conversion and Bearer header rules
            // apply.
            try
            {
                System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch(); //创建一个计时器
                watch.Start(); //开始计时
                RestClient client = new RestClient(CommonData.Url);
                RestRequest request = new RestRequest(url, Method.POST);
                request.AddHeader("Content-Type", "application/json");
                client.Timeout = Timeout * 1000;
                client.ReadWriteTimeout = Timeout * 1000;
                request.Timeout = Timeout * 1000;
                request.ReadWriteTimeout = Timeout * 1000;
                request.UseDefaultCredentials = true;
                // With a null or empty json no body parameter is added, and the POST goes out
                // without a payload.
                if (!string.IsNullOrEmpty(json))
                {
                    request.AddParameter("application/json", json, ParameterType.RequestBody);
                }
                if (!string.IsNullOrEmpty(authorization))
                {
                    request.AddHeader("Authorization", "Bearer " + authorization);
                }
                IRestResponse<string> response = client.Execute<string>(request);

                watch.Stop(); //停止计时

                Log.Info("PostRest end: " + url,  watch.ElapsedMilliseconds + "---" + response.Data);
                Console.WriteLine("PostRest end:" + url + "---" + watch.ElapsedMilliseconds + "---");
                return response.Data;
            }
            catch (Exception ex)
            {
                Log.Error("HttpService PostRest", "Thread - caught ThreadAbortException - resetting.");
                Log.Error("Exception message: ", ex.Message);
                Console.WriteLine("Exception message PostRest: " + ex.Message + ex.StackTrace);
                return ex.Message;

            }
        }

        //获取API数据集
        public static string BatchGetRest(string url, List<KeyValuePair<string, string>> paramArray, string authorization = "", int Timeout = CommonData.commonTimeOut)
        {
            // Builds exactly the same GET request as GetRest: same headers, timeouts and query
            // parameters. Only the log and console labels differ.
            try
            {
                System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch(); //创建一个计时器
                watch.Start(); //开始计时

                RestClient client = new RestClient(CommonData.Url);
                RestRequest request = new RestRequest(url, Method.GET);
                request.AddHeader("Content-Type", "application/json-patch+json");
                request.UseDefaultCredentials = true;
                if (!string.IsNullOrEmpty(authorization))
                {
                    request.AddHeader("Authorization", "Bearer " + authorization);
                }

                client.Timeout = Timeout * 1000;
                client.ReadWriteTimeout = Timeout * 1000;
                request.Timeout = Timeout * 1000;
                request.ReadWriteTimeout = Timeout * 1000;
                foreach (var item in paramArray)
                {
                    request.AddParameter(item.Key, item.Value);
                }
                IRestResponse<string> response = client.Execute<string>(request);
                watch.Stop(); //停止计时

                Log.Info("BatchGetRest end: " + url, "---" + watch.ElapsedMilliseconds + "---" + response.Data);
                Console.WriteLine("BatchGetRest end: " + url + "---" + watch.ElapsedMilliseconds + "---");
                return response.Data;
            }
            catch (Exception ex)
            {
                Log.Error("HttpService BatchGetRest", "Thread - caught ThreadAbortException - resetting.");
                Log.Error("Exception message: ", ex.Message + ex.StackTrace);

                Console.WriteLine("Exception message BatchGetRest: " + ex.Message + ex.StackTrace);
                return ex.Message;
            }

        }
        //获取URL数据集   另外一种发送方式
        public static string BatchPostRest(string url, string json, string authorization = "", int Timeout = CommonData.commonTimeOut)
        {
            // The json string is sent unchanged as the body under a JSON content type, as PostRest
            // does; only the log labels differ.
            try
            {
                Console.WriteLine("BatchPostRest " + url + "---" + json);
                System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch(); //创建一个计时器
                watch.Start(); //开始计时
                RestClient client = new RestClient(CommonData.Url);
                RestRequest request = new RestRequest(url, Method.POST);
                request.AddHeader("Content-Type", "application/json");
                client.Timeout = Timeout * 1000;
                client.ReadWriteTimeout = Timeout * 1000;
                request.Timeout = Timeout * 1000;
                request.ReadWriteTimeout = Timeout * 1000;
                request.UseDefaultCredentials = true;
                if (!string.IsNullOrEmpty(json))
                {
                    request.AddParameter("application/json", json, ParameterType.RequestBody);
                }
                if (!string.IsNullOrEmpty(authorization))
                {
                    request.AddHeader("Authorization", "Bearer " + authorization);
                }
                IRestResponse<string> response = client.Execute<string>(request);

                watch.Stop(); //停止计时

                Log.Info("BatchPostRest end: " + url, "---" + watch.ElapsedMilliseconds + "---" + response.Data);
                Console.WriteLine("BatchPostRest end:" + url + "---" + watch.ElapsedMilliseconds + "---");
                return response.Data;
            }
            catch (Exception ex)
            {
                Log.Error("HttpService BatchPostRest", "Thread - caught ThreadAbortException - resetting.");
                Log.Error("Exception message: ", ex.Message);
                Console.WriteLine("Exception message BatchPostRest: " + ex.Message + ex.StackTrace);
                return ex.Message;
            }
        }

        /// <summary>
        /// Posts the top-level properties of a JObject as multipart/form-data text fields, written
        /// straight into the request stream. It returns the response body read as text. A null json
        /// still sends a valid body holding only the closing boundary.
        /// </summary>
        public static string BatchPostRestArr(string url, JObject json, string authorization = "", int Timeout = CommonData.commonTimeOut)
        {
            try
            {
                System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch(); //创建一个计时器
                watch.Start(); //开始计时

                // Replaced by the response body once it is read. If any step throws first, the
                // catch returns the exception message instead.
                string retString = retEmptyString;
                // The boundary is the current tick count in hexadecimal, so it changes from call
                // to call. Under the multipart rules the field values must not contain the
                // boundary line itself.
                string boundary = DateTime.Now.Ticks.ToString("X");
                // boundarybytes begins with CRLF so that each part both starts a new part and ends
                // the value written before it. endbytes adds the closing "--" after the same
                // boundary.
                byte[] boundarybytes = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");
                byte[] endbytes = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(CommonData.Url + url);
                request.ContentType = "multipart/form-data; boundary=" + boundary;
                request.Method = "POST";
                request.Timeout = Timeout * 1000;
                request.ReadWriteTimeout = Timeout * 1000;
                request.KeepAlive = true;
                request.Credentials = System.Net.CredentialCache.DefaultCredentials;

                // For {"a":"1"} with boundary B the body becomes CRLF --B CRLF, then
                // Content-Disposition:form-data;name="a" CRLF CRLF 1, then CRLF --B-- CRLF. The
                // leading CRLF before the first boundary is preamble that multipart parsers skip.
                using (Stream stream = request.GetRequestStream())
                {
                    string formdataTemplate = "Content-Disposition:form-data;name=\"{0}\"\r\n\r\n{1}";
                    if (json != null)
                    {
                        foreach (JProperty item in json.Properties())
                        {
                            stream.Write(boundarybytes, 0, boundarybytes.Length);
                            // item.Value is a JToken and is formatted through its ToString, so a
                            // plain string or number is sent as its text and a nested object or
                            // array as its JSON text. The text is encoded as UTF-8.
                            string formitem = string.Format(formdataTemplate, item.Name, item.Value);
                            byte[] formitembytes = System.Text.Encoding.UTF8.GetBytes(formitem);
                            stream.Write(formitembytes, 0, formitembytes.Length);
                        }
                    }
                    // Written even when json is null, so the body is never left without a closing
                    // delimiter.
                    stream.Write(endbytes, 0, endbytes.Length);
                }
                string printString = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                Log.Info("Post sending : " + url, "---" + watch.ElapsedMilliseconds + "---");
                Console.WriteLine(printString + " Post sending -- " + url + "---");


                
                // HttpWebRequest.GetResponse throws a WebException for error status codes such as
                // 404 or 500, so those responses end in the catch and yield the exception message,
                // not the server's body.
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                using (response)
                using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                {
                    retString = sr.ReadToEnd();
                }

                watch.Stop(); //停止计时

                printString = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                Log.Info("Post send end: " + url, "---" + watch.ElapsedMilliseconds + "---" + retString);
                Console.WriteLine(printString + " Post end " + url + "---" + watch.ElapsedMilliseconds + "---");
                // Closing the response and aborting the request come after the body has been fully
                // read into retString. The using block has already disposed the response by this
                // point.
                response.Close();
                request.Abort();
                return retString;
            }
            catch (Exception ex)
            {
                Log.Error("HttpService BatchPostRestArr", "Thread - caught ThreadAbortException - resetting.");
                Log.Error("Exception message: ", ex.Message);
                Console.WriteLine("Exception message BatchPostRestArr: " + ex.Message + ex.StackTrace);
                return ex.Message;

            }
        }
        /// <summary>
        /// Uploads one file from filePath as part "file", followed by the text fields in
        /// stringDict, as a multipart POST. The whole body is buffered first, then sent with an
        /// explicit length. The filename attribute carries filePath exactly as passed, directory
        /// included.
        /// </summary>
        public static string HttpPostData(string url, string filePath, NameValueCollection stringDict, int TimeOut = CommonData.commonTimeOut)
        {
            string stringKeyHeader;
            try
            {
                System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch(); //创建一个计时器
                watch.Start(); //开始计时

                String responseStr;
                // The body is built in memory so that its total length is known. ContentLength
                // must be set before GetRequestStream is called.
                MemoryStream memStream = new MemoryStream();
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(CommonData.Url + url);
                // This boundary is fifteen dashes plus the tick count in lowercase hexadecimal.
                // The first delimiter "--" + boundary has no leading CRLF because nothing comes
                // before it.
                string boundary = "---------------" + DateTime.Now.Ticks.ToString("x");
                byte[] beginBoundary = Encoding.ASCII.GetBytes("--" + boundary + "\r\n");
                // The file is opened before the request is sent, so a missing or locked path
                // throws here and the catch returns its message without any network traffic.
                FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                byte[] endBoundary = Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");
                webRequest.Method = "POST";
                webRequest.Timeout = TimeOut * 1000;
                webRequest.ContentType = "multipart/form-data; boundary=" + boundary;

                //file 部分

                string filepartHeader = string.Format(
                    "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\n" +
                         "Content-Type: application/octet-stream\r\n\r\n", "file", filePath);
                byte[] filepartHeaderbytes = System.Text.Encoding.UTF8.GetBytes(filepartHeader);
                memStream.Write(beginBoundary, 0, beginBoundary.Length);
                memStream.Write(filepartHeaderbytes, 0, filepartHeaderbytes.Length);

                var buffer = new byte[1024];
                var bytesRead = 0;
                while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) != 0)
                {
                    memStream.Write(buffer, 0, bytesRead);
                }
                fileStream.Close();
                // Each text field starts with CRLF, which ends the file bytes or the field before
                // it; endBoundary starts with one too, so it also closes a body without fields.
                stringKeyHeader = "\r\n--" + boundary +
                                           "\r\nContent-Disposition: form-data; name=\"{0}\"\r\n\r\n{1}";

                // A NameValueCollection indexer joins several values stored under one key with
                // commas, so each key yields exactly one field. With key "id" and value "7" the
                // bytes are CRLF --boundary CRLF Content-Disposition: form-data; name="id" CRLF
                // CRLF 7.
                foreach (byte[] formitembytes in from string key in stringDict.Keys
                                                 select string.Format(stringKeyHeader, key, stringDict[key]) into formitem
                                                 select System.Text.Encoding.UTF8.GetBytes(formitem))
                {
                    memStream.Write(formitembytes, 0, formitembytes.Length);
                }

                memStream.Write(endBoundary, 0, endBoundary.Length);
                // Setting ContentLength from the buffered body lets the request go out with a
                // fixed length. HttpWebRequest rejects a ContentLength change once the request
                // stream has been obtained.
                webRequest.ContentLength = memStream.Length;

                Stream requestStream = webRequest.GetRequestStream();

                // The stream position is rewound to 0 before the copy. After the writes it sits at
                // the end, and reading from there would yield no bytes.
                memStream.Position = 0;
                var tempBuffer = new byte[memStream.Length];
                memStream.Read(tempBuffer, 0, tempBuffer.Length);
                memStream.Close();
                requestStream.Write(tempBuffer, 0, tempBuffer.Length);
                requestStream.Close();

                // As with the other HttpWebRequest calls, an error status throws here and is
                // reported through the catch as a message.
                HttpWebResponse httpWebResponse = (HttpWebResponse)webRequest.GetResponse();

                using (StreamReader httpStreamReader = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.GetEncoding("utf-8")))
                {
                    responseStr = httpStreamReader.ReadToEnd();
                }
                httpWebResponse.Close();
                webRequest.Abort();

                watch.Stop(); //停止计时

                string printString = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                Log.Info("HttpPostData send end: " + url, "---" + watch.ElapsedMilliseconds + "---" + responseStr);
                Console.WriteLine(printString + " HttpPostData end " + url + "---" + watch.ElapsedMilliseconds + "---");
                return responseStr;
            }
            catch (Exception ex)
            {
                Log.Error("HttpService HttpPostData", "Thread - caught ThreadAbortException - resetting.");
                Log.Error("Exception message: ", ex.Message + ex.StackTrace);

                Console.WriteLine("Exception message HttpPostData: " + ex.Message + ex.StackTrace);
                return ex.Message;
            }
        }
        /// <summary>
        /// Sends the text fields under json["data"] and the files listed in json["file"] as one
        /// multipart POST, streamed directly into the request. Each file entry must carry "name"
        /// (the part name), "filename" (the name sent to the server) and "path" (the local file
        /// read from disk).
        /// </summary>
        public static string HttpUploadFile(string url, JObject json, int TimeOut = CommonData.commonFileTimeOut)
        {
            try
            {
                System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch(); //创建一个计时器
                watch.Start(); //开始计时

                string boundary = DateTime.Now.Ticks.ToString("X"); // 随机分隔线
                byte[] boundarybytes = System.Text.Encoding.UTF8.GetBytes("\r\n--" + boundary + "\r\n");
                byte[] endbytes = System.Text.Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(CommonData.Url + url);
                request.ContentType = "multipart/form-data; boundary=" + boundary;
                request.Method = "POST";
                request.Timeout = TimeOut * 1000;
                request.KeepAlive = true;
                request.Credentials = System.Net.CredentialCache.DefaultCredentials;

                using (Stream stream = request.GetRequestStream())
                {
                    string formdataTemplate = "Content-Disposition:form-data;name=\"{0}\"\r\n\r\n{1}";
                    // json must not be null here, or the indexer throws into the catch. A missing
                    // "data" key only skips the text fields.
                    JToken data = json["data"];
                    Log.Info("file send data: ","---" + data + "---");
                    if (data != null)
                    {
                        // "data" must be a JSON object when present. Any other token makes the as
                        // cast yield null and the foreach throw, which sends the call to the
                        // catch.
                        foreach (var item in data as JObject)
                        {
                            stream.Write(boundarybytes, 0, boundarybytes.Length);
                            string formitem = string.Format(formdataTemplate, item.Key, item.Value);
                            byte[] formitembytes = System.Text.Encoding.UTF8.GetBytes(formitem);
                            stream.Write(formitembytes, 0, formitembytes.Length);
                        }
                    }
                    // Each file part names the form field and the filename given in the entry, and
                    // declares the content type exactly as written in this template.
                    string headerTemplate = "Content-Disposition:form-data;name=\"{0}\";filename=\"{1}\"\r\n" + "Content-Type:\"application/x-bmp\"\r\n\r\n";
                    byte[] buffer;
                    // 6291456 is 6 × 1024 × 1024 bytes; one buffer serves every file in the loop, and
                    // a larger file is sent through it in several reads.
                    buffer = new byte[6291456]; // 修改传输大小
                    // json["file"] must be a JSON array. A missing key gives null and the loop
                    // throws. An empty array sends only the text fields and the closing boundary.
                    foreach (JToken item in (JArray)json["file"])
                    {
                        stream.Write(boundarybytes, 0, boundarybytes.Length);
                        string header = string.Format(headerTemplate, item["name"], item["filename"]);
                        byte[] headerbytes = System.Text.Encoding.UTF8.GetBytes(header);
                        stream.Write(headerbytes, 0, headerbytes.Length);
                        using (FileStream fileStream = new FileStream(item["path"].ToString(), FileMode.Open, FileAccess.Read))
                        {
                            int bytesRead;
                            while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                stream.Write(buffer, 0, bytesRead);
                            }
                            Log.Debug("file len:" + fileStream.Length + " send path:  " + item["path"].ToString(), "");
                        }
                    }
                    // The closing boundary follows the last file's bytes directly. Its leading
                    // CRLF ends that file's content.
                    stream.Write(endbytes, 0, endbytes.Length);
                }

                Log.Info("file send to server end: " + url, "---" + watch.ElapsedMilliseconds + "---");
                Console.WriteLine("file send to server end  " + url + "---" + watch.ElapsedMilliseconds + "---");

                // Sending finishes when the using block disposes the stream. The response is
                // requested only afterwards, so the earlier "send end" timing excludes the
                // server's processing time while the final one includes it.
                using (StreamReader sr = new StreamReader(((HttpWebResponse)request.GetResponse()).GetResponseStream()))
                {
                    string retString = sr.ReadToEnd();
                    watch.Stop(); //停止计时

                    string printString = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                    Log.Info("file recv: : " + url, "---" + watch.ElapsedMilliseconds + "---"+ retString);

                    Console.WriteLine(printString + " file recv:  " + url + "---" + watch.ElapsedMilliseconds + "---");
                    return retString;
                }
            }
            catch (Exception ex)
            {
                Log.Error("HttpService HttpUploadFile localFile", "Thread - caught ThreadAbortException - resetting.");
                Log.Error("Exception message: ", ex.Message + ex.StackTrace);

                Console.WriteLine("Exception message HttpUploadFile localFile: " + ex.Message + ex.StackTrace);
                return ex.Message;
            }
        }

        /// <summary>
        /// Overload taking local paths and a plain dictionary. Fields come first, then one part per
        /// file, named file0, file1 … in array order, with the filename reduced to its last path
        /// segment by Path.GetFileName.
        /// </summary>
        public static string HttpUploadFile(string url, string[] files, Dictionary<string, string> data, Encoding encoding, int TimeOut = CommonData.commonFileTimeOut)
        {

            try
            {
                System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch(); //创建一个计时器
                watch.Start(); //开始计时

                Console.WriteLine("2 file: " + files.Length);
                Log.Debug("2 file: " + files.Length, "");
                string boundary = DateTime.Now.Ticks.ToString("X"); // 随机分隔线
                byte[] boundarybytes = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");
                byte[] endbytes = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(CommonData.Url + url);
                request.ContentType = "multipart/form-data; boundary=" + boundary;
                request.Method = "POST";
                request.Timeout = TimeOut * 1000;
                request.KeepAlive = true;
                request.Credentials = System.Net.CredentialCache.DefaultCredentials;
                using (Stream stream = request.GetRequestStream())
                {
                    string formdataTemplate = "Content-Disposition:form-data;name=\"{0}\"\r\n\r\n{1}";
                    if (data != null)
                    {
                        foreach (string key in data.Keys)
                        {
                            stream.Write(boundarybytes, 0, boundarybytes.Length);
                            string formitem = string.Format(formdataTemplate, key, data[key]);
                            // The caller's encoding applies to field text and part headers.
                            // Boundaries stay ASCII, so a non-ASCII field value is sent in
                            // whichever encoding the caller chose.
                            byte[] formitembytes = encoding.GetBytes(formitem);
                            stream.Write(formitembytes, 0, formitembytes.Length);
                        }
                    }
                    string headerTemplate = "Content-Disposition:form-data;name=\"{0}\";filename=\"{1}\"\r\n" + "Content-Type:application/octet-stream\r\n\r\n";
                    byte[] buffer;
                    buffer = new byte[6291456]; // 设置最大字节数
                    // With files {"C:\\a\\x.png", "y.txt"} the parts are named file0 with filename
                    // x.png and file1 with filename y.txt. Each file's bytes are copied through
                    // the shared buffer in reads of at most 6291456 bytes.
                    for (int i = 0; i < files.Length; i++)
                    {
                        stream.Write(boundarybytes, 0, boundarybytes.Length);
                        string header = string.Format(headerTemplate, "file" + i, Path.GetFileName(files[i]));
                        byte[] headerbytes = encoding.GetBytes(header);
                        stream.Write(headerbytes, 0, headerbytes.Length);
                        using (FileStream fileStream = new FileStream(files[i], FileMode.Open, FileAccess.Read))
                        {
                            int bytesRead;
                            while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                stream.Write(buffer, 0, bytesRead);
                            }
                        }
                    }
                    stream.Write(endbytes, 0, endbytes.Length);
                }

                Log.Info("file send to server end: " + url, "---" + watch.ElapsedMilliseconds + "---");
                Console.WriteLine("file send to server end  " + url + "---" + watch.ElapsedMilliseconds + "---");

                using (StreamReader sr = new StreamReader(((HttpWebResponse)request.GetResponse()).GetResponseStream()))
                {
                    string retString = sr.ReadToEnd();
                    watch.Stop(); //停止计时

                    string printString = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                    Log.Info("file recv: : " + url, "---" + watch.ElapsedMilliseconds + "---" + retString);
                    Console.WriteLine(printString + " file recv:  " + url + "---" + watch.ElapsedMilliseconds + "---");
                    return retString;
                }
            }
            catch (Exception ex)
            {
                Log.Error("HttpService HttpUploadFile 2", "Thread - caught ThreadAbortException - resetting.");
                Log.Error("Exception message: ", ex.Message + ex.StackTrace);
                Console.WriteLine("Exception message HttpUploadFile 2: " + ex.Message + ex.StackTrace);
                return ex.Message;
            }
        }
        /// <summary>
        /// Uploads every existing path in files as parts all named "file". The body is buffered in
        /// memory, then sent with an explicit ContentLength, and the response is read as UTF-8.
        /// </summary>
        public static string uploadFiles(string url, string[] files, int TimeOut = CommonData.commonFileTimeOut)
        {
            try
            {
                System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch(); //创建一个计时器
                watch.Start(); //开始计时
                Console.WriteLine(files.Length);
                HttpWebRequest httpWebRequest = WebRequest.Create(CommonData.Url + url) as HttpWebRequest;
                // A fresh CookieContainer per call lets cookies set during automatic redirects be
                // carried to the next hop within this request. Nothing is kept between calls.
                CookieContainer cookieContainer = new CookieContainer();
                httpWebRequest.CookieContainer = cookieContainer;
                httpWebRequest.AllowAutoRedirect = true;
                httpWebRequest.Method = "POST";
                httpWebRequest.Timeout = TimeOut * 1000;
                string boundary = DateTime.Now.Ticks.ToString("X");
                // 随机分隔线
                httpWebRequest.ContentType = "multipart/form-data;charset=utf-8;boundary=" + boundary;
                // beginBoundary has no leading CRLF, unlike the other methods' delimiters. That is
                // why the loop below adds CRLF itself between parts.
                byte[] beginBoundary = Encoding.UTF8.GetBytes("--" + boundary + "\r\n");
                byte[] endBoundary = Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");
                byte[] CRLF = Encoding.UTF8.GetBytes("\r\n");

                MemoryStream MemoryStream = new MemoryStream();

                List<string> AllFileList = new List<string>();
                // Paths that do not exist are dropped without an error, so the server may receive
                // fewer parts than were passed. If none exist, the body is just the closing
                // boundary.
                foreach (string item in files)
                {
                    if (File.Exists(item))
                    {
                        AllFileList.Add(item);
                    }
                }
                int i = 0;
                foreach (var file in AllFileList)
                {
                    FileInfo fileInfo = new FileInfo(file);

                    // Only the file's own name, without its directory, goes into the filename
                    // attribute. Every part uses the same field name "file".
                    string HttpFileHeadTemplate = string.Format("Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\n" +
                                                 "Content-Type: application/octet-stream\r\n\r\n", "file", fileInfo.Name);
                    byte[] HttpFileHeadBinary = Encoding.UTF8.GetBytes(HttpFileHeadTemplate); //文件头

                    // The first part starts the body with no CRLF. Each later part gets one to end
                    // the previous file's bytes: --B CRLF header a-bytes, CRLF --B CRLF header
                    // b-bytes, CRLF --B-- CRLF.
                    if (i > 0)
                    {
                        MemoryStream.Write(CRLF, 0, CRLF.Length);
                    }
                    MemoryStream.Write(beginBoundary, 0, beginBoundary.Length);
                    MemoryStream.Write(HttpFileHeadBinary, 0, HttpFileHeadBinary.Length);
                    int offset;
                    byte[] bytes = new byte[1024];
                    using (FileStream localStream = new FileStream(file, FileMode.Open, FileAccess.Read))
                    {
                        while ((offset = localStream.Read(bytes, 0, bytes.Length)) != 0)
                        {
                            MemoryStream.Write(bytes, 0, offset);
                        }
                    }
                    i++;
                }

                // endBoundary's leading CRLF terminates the last file's content.
                MemoryStream.Write(endBoundary, 0, endBoundary.Length);

                // The full buffered length is set before GetRequestStream, as HttpWebRequest
                // requires.
                httpWebRequest.ContentLength = MemoryStream.Length;
                Stream postStream = httpWebRequest.GetRequestStream();


                MemoryStream.Position = 0;
                byte[] tempBuffer = new byte[MemoryStream.Length];
                MemoryStream.Read(tempBuffer, 0, tempBuffer.Length);

                MemoryStream.Close();
                postStream.Write(tempBuffer, 0, tempBuffer.Length);
                postStream.Close();

                string retString;
                // An error status throws from GetResponse and is reported through the catch. The
                // using blocks dispose both the response and the reader after the body is read.
                using (HttpWebResponse httpWebResponse = httpWebRequest.GetResponse() as HttpWebResponse)
                using (StreamReader httpStreamReader = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.UTF8))
                {
                    retString = httpStreamReader.ReadToEnd();
                }
                watch.Stop(); //停止计时

                string printString = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                Log.Info("file recv: : " + url, "---" + watch.ElapsedMilliseconds + "---" + retString);
                Console.WriteLine(printString + " file recv:  " + url + "---" + watch.ElapsedMilliseconds + "---");

                return retString;
            }
            catch (Exception ex)
            {
                Log.Error("HttpService uploadFiles 3", "Thread - caught ThreadAbortException - resetting.");
                Log.Error("Exception message: ", ex.Message + ex.StackTrace);

                Console.WriteLine("Exception message uploadFiles 3: " + ex.Message + ex.StackTrace);
                return ex.Message;
            }
        }

        /// <summary>
        /// Sends json as the body of a PUT, with ?grant_type=app appended to the relative url. The
        /// response text is deserialized into an OpResult. Failures come back as an OpResult with
        /// OpResultCode.Error and the exception message rather than as a string.
        /// </summary>
        public static OpResult PutRest(string url, string json, string authorization = "", int TimeOut = CommonData.commonTimeOut)
        {
            try
            {
                System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch(); //创建一个计时器
                watch.Start(); //开始计时

                RestClient client = new RestClient(CommonData.Url);
                // The query suffix is concatenated directly, so url = "api/x" becomes
                // "api/x?grant_type=app".
                RestRequest request = new RestRequest(url + "?grant_type=app", Method.PUT);
                request.AddHeader("Content-Type", "application/json-patch+json");
                request.AddParameter("application/json", json, ParameterType.RequestBody);
                request.Timeout = TimeOut * 1000;
                if (!string.IsNullOrEmpty(authorization))
                {
                    request.AddHeader("Authorization", "Bearer " + authorization);
                }
                // 编码上传请求
                IRestResponse<string> response = client.Execute<string>(request);
                // The result depends on the response text being JSON shaped like OpResult. Any
                // exception from JsonHelper's deserialization falls through to the catch.
                OpResult opResult = JsonHelper.Instance.Deserialize<OpResult>(response.Data);
                watch.Stop(); //停止计时

                string printString = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                Log.Info("file recv: : " + url, "---"+ watch.ElapsedMilliseconds + "---"+ opResult);
                Console.WriteLine(printString + " file recv:  " + url + "---" + watch.ElapsedMilliseconds + "---");

                return opResult;
            }
            catch (Exception ex)
            {
                Log.Error("HttpService PutRest", "Thread - caught ThreadAbortException - resetting.");
                Log.Error("Exception message: ", ex.Message + ex.StackTrace);

                Console.WriteLine("Exception message PutRest: " + ex.Message + ex.StackTrace);
                // The Error result carries only the message; Data stays unset.
                return new OpResult(OpResultCode.Error, ex.Message);
            }
        }
    }

    /// <summary>
    /// Result envelope holding a status code, a message and an untyped payload. Callers read Code
    /// to tell success from failure.
    /// </summary>
    public class OpResult
    {
        private string _msg;

        /// <summary>
        /// With no arguments the result is Success with an empty message. PutRest's failure path
        /// passes Error and the exception text.
        /// </summary>
        public OpResult(OpResultCode code = OpResultCode.Success, string msg = "")
        {
            Code = code;
            Msg = msg;
        }

        public OpResultCode Code { get; set; }

        public string Msg
        {
            get { return _msg; }
            set { _msg = value; }
        }

        /// <summary>
        /// Typed as object, so deserialized JSON content lands here in whatever form the
        /// deserializer produces. Callers must convert it themselves.
        /// </summary>
        public Object Data { get; set; }
    }
}
