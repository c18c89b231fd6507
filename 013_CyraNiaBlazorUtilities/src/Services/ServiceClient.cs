/*
 * Posts a JSON message to a service method over HTTP, and splits long strings into ordered chunks
 * that share one identifier. RequestService builds the URL from a base address and a method name
 * and wraps the result in an ICResponseStatus. ChunkString cuts a string into fixed-length pieces
 * for separate sending.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using System.Reflection.Metadata;

namespace CyraNia.Blazor.Utilities.Services
{
    public class ServiceClient
    {
        public static async Task<ICResponseStatus> RequestService(ICRequestServiceEventArgs args)
        { 
            ICResponseStatus response = new ICResponseStatus();
            string url = args.Url;
            // The slash makes the method name a new path segment, e.g. base "api" with method
            // "Save" gives "api/Save".
            if(!url.EndsWith("/")) url += "/";

            url += args.MethodName; 

            // 1. Prepare the request
            HttpRequestMessage httpRequest = new HttpRequestMessage(HttpMethod.Post, url);
            httpRequest.Content = new StringContent(args.Message, Encoding.UTF8, "application/json");
             
            // 2. Send the request
            using (HttpClient client = new HttpClient())
            { 
                // A Uri built from args.Url here must be absolute, so the request URL is absolute
                // too and BaseAddress does not change where it goes.
                client.BaseAddress = new Uri(args.Url);
                HttpResponseMessage httpResponse = await client.SendAsync(httpRequest); 
                // The status code is recorded for both outcomes; the body lands in Response on
                // success or in Error otherwise, and Status is set only on success.
                response.StatusCode = (int)httpResponse.StatusCode;
                if (httpResponse.IsSuccessStatusCode)
                {
                    response.Response = await httpResponse.Content.ReadAsStringAsync();
                    response.Status = true;
                }
                else
                {
                    response.Error = await httpResponse.Content.ReadAsStringAsync();
                }
            }
            
            return response;
        }
        /// <summary>
        /// Each chunk holds chunkLength characters except possibly the last. Example: 25 characters
        /// with chunkLength 10 give ceiling(2.5) = 3 chunks with lengths 10, 10 and 5. Offset
        /// stores the chunk index, not the character position, and every chunk carries the same new
        /// ID and the totals for reassembly. An empty string yields an empty list.
        /// </summary>
        public static List<ICRequestChunk> ChunkString(string str, int chunkLength)
        {
            string id = Guid.NewGuid().ToString();
            // find number of chunks
            var totalChunks = (int)Math.Ceiling((decimal)str.Length / chunkLength);
            var chunks = new List<ICRequestChunk>(totalChunks);
            int offset = 0;
            for (var i = 0; i < totalChunks; i++)
            {
                offset = i * chunkLength;
                int length = chunkLength;
                // trim the last one
                if (offset + chunkLength > str.Length)
                {
                    length = str.Length - offset; 
                }
                var value = str.Substring(offset, length);
                var request = new ICRequestChunk() { ID = id, Offset = i, Value = value, State = 0, Length = value.Length, IsBinary = false, TotalLength = str.Length, TotalChunks = totalChunks };
                  
                chunks.Add(request);
            }
            return chunks;
        }

    }
}
