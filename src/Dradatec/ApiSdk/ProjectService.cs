/*
 * 远程平台的项目接口客户端:以环境的接口公钥(APIPublic)把一个项目及其该公钥下正常状态的环境推送到平台,
 * 平台地址取自设置 ApiSdk.Url(本机运行时为 stubs/ProjectPlatform 的替身)。平台拒绝时抛出其消息。
 */
using System;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Dradatec.Core.Exceptions;
using Dradatec.Information.Entitys;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dradatec.ApiSdk
{
    /// <summary>
    /// 远程平台的项目接口
    /// </summary>
    public class ProjectService
    {
        /// <summary>
        /// The environment key both filters which environments are pushed and is sent as the
        /// request header.
        /// </summary>
        readonly string apiPublic;

        public ProjectService( string apiPublic ) { this.apiPublic = apiPublic; }

        /// <summary>
        /// 推送项目的数据,返回平台所存该项目的数据(JSON)
        /// </summary>
        public async Task<string> GetProjectEnumerableAsync( int projectId )
        {
            // A missing project still gets pushed, with null Name and Version in the body.
            var project = Dradatec.Information.Services.ProjectService.Instance.Get( projectId );
            // Lazy query: it runs when the body is serialized on the next line, keeping only
            // environments with this key and Normal state.
            var examples = new Dradatec.Information.Services.MisProjectExampleService().FindList( projectId ).Where( m => m.APIPublic == apiPublic && m.State == ProjectState.Normal )
                .Select( m => new { m.ID, m.Name, m.ExampleID, m.ObjFlag, m.ObjVersion, m.EncryptType, m.EncryptKey, m.IsShareUserData, m.IsEnabled, m.DatValid, m.PullInterval } );
            string body = JsonConvert.SerializeObject( new { ProjectID = projectId, project?.Name, project?.Version, Examples = examples } );
            using ( var client = new WebClient { Encoding = Encoding.UTF8 } )
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                client.Headers["X-Api-Public"] = apiPublic;
                try
                {
                    return await client.UploadStringTaskAsync( ConfigurationManager.AppSettings["ApiSdk.Url"].TrimEnd( '/' ) + "/api/projects/" + projectId, body ).ConfigureAwait( false );
                }
                catch ( WebException e ) when ( e.Response != null )
                {
                    // Only failures that carry a reply come here: the reply is read as JSON and
                    // its "message" is rethrown. Other WebExceptions pass up unchanged.
                    using ( var reader = new System.IO.StreamReader( e.Response.GetResponseStream() ) )
                        throw new ApiRuntimeException( "数据推送失败:" + (string)JObject.Parse( reader.ReadToEnd() )["message"] );
                }
            }
        }
    }
}
