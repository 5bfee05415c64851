/*
 * Sets up Swagger documentation and its UI for the global Web API configuration from a
 * SwaggerInfo. Register is the entry point. It records the XML comments path, declares one API
 * version or several, groups operations by controller and registers a document filter. If setup
 * fails, it logs the error instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Web.Http;
using System.Web.Http.Description;
using Swashbuckle.Application;
using Swashbuckle.Swagger;
using Util.Logs;

namespace Dradatec.WebapiRefer
{
    public class SwaggerConfig
    {
        private static string _apiXmlPath;

        public class ApplyTagDescriptions : IDocumentFilter
        {
            /// <summary>
            /// The empty body leaves the generated document unchanged.
            /// </summary>
            public void Apply(SwaggerDocument swaggerDoc, SchemaRegistry schemaRegistry, IApiExplorer apiExplorer)
            {
            }
        }

        public class GlobalHttpHeaderFilter : IOperationFilter
        {
            public void Apply(Operation operation, SchemaRegistry schemaRegistry, ApiDescription apiDescription)
            {
            }
        }


        private static List<SwaggerOperParameter> ParamList { get; set; }

        private static HashSet<string> FilterApi { get; set; }

        public static void Register(SwaggerInfo sInfo)
        {
            try
            {
                _apiXmlPath = sInfo.XmlPath;
                GlobalConfiguration.Configuration.EnableSwagger(c =>
                {
                    if (sInfo.VersionSwagger == null) {
                        c.SingleApiVersion(sInfo.VersionName, sInfo.Title != null ? sInfo.Title : "QUALALIX-Api WS");
                    }
                    else {
                        // Every entry is one documented version, each listing all actions.
                        c.MultipleApiVersions((apiDesc, version) => true, vc => {
                            // An empty VersionSwagger list declares no versions at all, unlike
                            // null, which takes the single-version path.
                            foreach (var vsInfo in sInfo.VersionSwagger) {
                                vc.Version(vsInfo.VersionName,
                                    vsInfo.Title != null ? vsInfo.Title : "QUALALIX-Api WS");
                            }
                        });
                    }
                   
                    // _apiXmlPath is the XmlPath of the given info.
                    if (!string.IsNullOrEmpty(_apiXmlPath))
                    {
                        c.IncludeXmlComments(_apiXmlPath);
                    }
                    c.GroupActionsBy(apiDesc => apiDesc.ActionDescriptor.ControllerDescriptor.ControllerName);
                    // Full type names keep schemas apart when two model classes share a short name
                    // in different namespaces.
                    c.UseFullTypeNameInSchemaIds();
                    c.DocumentFilter<ApplyTagDescriptions>();

                }).EnableSwaggerUi(c =>
                {
                    c.DisableValidator();
                });
            }
            catch (Exception  ex)
            {
                // Failures are logged under "Util" and not rethrown, so the caller of Register
                // continues.
                Log4NetTool.WriteError("Util", ex.ToString());
            }
        }
    }
}
