/*
 * Sends synchronous HTTP GET and POST requests through WebRequest and returns the response body as
 * a string. Parameters become key=value pairs joined by &, placed after ? in the URL for Get and
 * sent as a form-urlencoded body by the dictionary Post; the string Post sends its data as given.
 * When the server answers with an error status, the body of that error response is returned just
 * like a success body, so the return value alone does not show whether the request succeeded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;



namespace Common
{
    public class HTTPBase
    {
        /// <summary>
        /// A null queryParams throws at the Count check; an empty dictionary leaves url unchanged.
        /// </summary>
        public string Get(string url, Dictionary<string, string> queryParams)
        {
            var realUrl = url;
            if (queryParams.Count > 0)
            {
                realUrl = url + "?";
                foreach (var param in queryParams)
                {
                    // Each pair is followed by &, and the final one is trimmed afterwards: pairs
                    // a=1 and b=2 give url?a=1&b=2.
                    realUrl += param.Key + "=" + param.Value;
                    realUrl += "&";
                }
                realUrl = realUrl.TrimEnd('&');
            }
            //创建WebRequest对象 参数为服务器资源路径
            WebRequest request = WebRequest.Create(realUrl);
            //设置会话方式
            request.Method = "GET";

            //定义response对象
            WebResponse response;
            try
            {
                //通过request的GetResponse()方法将请求数据发送到服务器端
                using (response = request.GetResponse())
                {
                    //获取服务器端返回的网络数据流
                    var stream = response.GetResponseStream();
                    //为响应创建StreamReader 流读取器对象
                    using (var text = new StreamReader(stream))
                    {
                        //使用StreamReader对象的ReadToEnd()方法读取响应的正文文本
                        var result = text.ReadToEnd();
                        // The using blocks dispose the reader and the response even though the
                        // method returns from inside them.
                        return result;
                    }
                }
            }
            catch (WebException wex)
            {
                // A WebException that carries a Response means the server replied with an error
                // status; that response's body is read and returned as the result instead of
                // throwing.
                var errorResponse = wex.Response;
                // A failure before any answer (name lookup, refused connection, timeout) carries
                // no response, so the original error goes on to the caller.
                if (errorResponse == null)
                    throw;
                using (errorResponse)
                {
                    var stream = errorResponse.GetResponseStream();
                    using (var text = new StreamReader(stream))
                    {
                        var result = text.ReadToEnd();
                        return result;
                    }
                }
            }
            

        }


        /// <summary>
        /// The body is the same key=value&amp;key=value string that Get puts in the query; an empty
        /// dictionary sends an empty body with ContentLength 0.
        /// </summary>
        public string Post(string url, Dictionary<string, string> queryParams)
        {
            //将服务器端地址转换为WebRequest对象
            var request = WebRequest.Create(url);
            //设置会话方式为POST方式
            request.Method = "POST";
            var parame = "";
            if (queryParams.Count > 0)
            {
                //将参数转换为URL字符串形式 Key=Value&Key2=Value2格式
                foreach (var param in queryParams)
                {
                    parame += param.Key + "=" + param.Value;
                    parame += "&";
                }
                parame = parame.TrimEnd('&');
            }
            //设置ContentLength属性
            request.ContentLength = Encoding.Default.GetByteCount(parame);
            //设置ContentType属性
            request.ContentType = "application/x-www-form-urlencoded";
            WebResponse response;
            // ContentLength, set above from Encoding.Default, has to equal the number of bytes
            // written to the request stream, so the write uses the same encoding and count. The
            // body must be fully written before GetResponse is called.
            try
            {
                //获取用来写入请求数据的Stream对象
                using (var newStream = request.GetRequestStream())
                {
                    //将请求数据写入到服务器
                    newStream.Write(Encoding.Default.GetBytes(parame), 0, Encoding.Default.GetByteCount(parame));
                    //关闭资源
                    newStream.Close();
                }


                //通过request的GetResponse()方法将请求数据发送到服务器端
                using (response = request.GetResponse())
                {
                    //获取服务器端返回的网络数据流
                    var stream = response.GetResponseStream();
                    //为响应创建StreamReader 流读取器对象
                    using (var text = new StreamReader(stream))
                    {
                        //使用StreamReader对象的ReadToEnd()方法读取响应的正文文本
                        var result = text.ReadToEnd();
                        return result;
                    }
                }
            }
            catch (WebException wex)
            {
                // Same handling as in Get: an error-status response's body becomes the return
                // value.
                var errorResponse = wex.Response;
                // A failure before any answer (name lookup, refused connection, timeout) carries
                // no response, so the original error goes on to the caller.
                if (errorResponse == null)
                    throw;
                using (errorResponse)
                {
                    var stream = errorResponse.GetResponseStream();
                    using (var text = new StreamReader(stream))
                    {
                        var result = text.ReadToEnd();
                        return result;
                    }
                }
            }
        }

        /// <summary>
        /// Sends data, encoded with Encoding.Default, as the whole request body under the
        /// form-urlencoded content type; null data throws when its byte count is taken.
        /// </summary>
        public string Post(string url,string data)
        {
            //将服务器端地址转换为WebRequest对象
            var request = WebRequest.Create(url);
            //设置会话方式为POST方式
            request.Method = "POST";

            // The same Encoding.Default count is used for this header and for the write below,
            // keeping ContentLength equal to the bytes actually sent.
            request.ContentLength = Encoding.Default.GetByteCount(data);
            //设置ContentType属性
            request.ContentType = "application/x-www-form-urlencoded";
            WebResponse response;
            try
            {
                //获取用来写入请求数据的Stream对象
                using (var newStream = request.GetRequestStream())
                {
                    //将请求数据写入到服务器
                    newStream.Write(Encoding.Default.GetBytes(data), 0, Encoding.Default.GetByteCount(data));
                    //关闭资源
                    newStream.Close();
                }


                //通过request的GetResponse()方法将请求数据发送到服务器端
                using (response = request.GetResponse())
                {
                    //获取服务器端返回的网络数据流
                    var stream = response.GetResponseStream();
                    //为响应创建StreamReader 流读取器对象
                    using (var text = new StreamReader(stream))
                    {
                        //使用StreamReader对象的ReadToEnd()方法读取响应的正文文本
                        var result = text.ReadToEnd();
                        return result;
                    }
                }
            }
            catch (WebException wex)
            {
                // Error-status responses again return their body rather than throwing.
                var errorResponse = wex.Response;
                // A failure before any answer (name lookup, refused connection, timeout) carries
                // no response, so the original error goes on to the caller.
                if (errorResponse == null)
                    throw;
                using (errorResponse)
                {
                    var stream = errorResponse.GetResponseStream();
                    using (var text = new StreamReader(stream))
                    {
                        var result = text.ReadToEnd();
                        return result;
                    }
                }
            }
        }
    }
}
