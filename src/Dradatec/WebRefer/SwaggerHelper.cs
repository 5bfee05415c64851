/*
 * Registers Swashbuckle OpenAPI generation and the Swagger UI from one WebapiInfo, which
 * AddSwaggerServices also stores in a static field. UseSwaggerConfigure reads that field, so
 * AddSwaggerServices has to run before it. Generation makes one document per configured group, or
 * a single document. It pulls XML comments from selected referenced assemblies and adds three
 * filters. One filter reformats operation descriptions, one describes enum schemas per assembly,
 * and one appends controller tags and enum and class summaries from apiInfo.XmlCommentPath. The UI
 * lists one endpoint for each document registered here, unless explicit EndPoints are given.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Primitives;
using Microsoft.OpenApi.Any;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.Swagger;
using Swashbuckle.AspNetCore.SwaggerGen;
using Swashbuckle.AspNetCore.SwaggerUI;
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Dradatec.WebRefer {
    /// <summary>
    /// swagger帮助类
    /// </summary>
    public static class SwaggerHelper {
        /// <summary>
        /// Written by AddSwaggerServices and read inside the UseSwaggerUI callback; it stays null
        /// until AddSwaggerServices has been called.
        /// </summary>
        internal static WebapiInfo apiInfo;
        /// <summary>
        /// 添加注册文档Swagger服务
        /// </summary>
        /// <param name="services"></param>
        /// <param name="apiInfo"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddSwaggerServices(this IServiceCollection services, WebapiInfo apiInfo) {
            // 静态变量
            SwaggerHelper.apiInfo = apiInfo;
            services.AddSwaggerGen(options => {
                // Each group name becomes a document name, and UseSwaggerConfigure builds the URL
                // /swagger/{GroupName}/swagger.json from the same name, so both sides stay in step
                // only through apiInfo.Groups.
                if (!apiInfo.Groups.IsEmpty()) {
                    foreach (var item in apiInfo.Groups) {
                        // new Uri throws on a null or non-absolute Contact.Url, so every group
                        // needs a full contact URL.
                        options.SwaggerDoc(item.GroupName, new OpenApiInfo {
                            Title = apiInfo.Title,
                            Version = item.Version,
                            Description = apiInfo.Description,
                            Contact = new OpenApiContact {
                                Name = apiInfo.Contact.Name,
                                Email = apiInfo.Contact.Email,
                                Url = new Uri(apiInfo.Contact.Url)
                            }
                        });
                    }
                } else {
                    // With no groups there is exactly one document, named apiInfo.GroupName, which
                    // the UI endpoint branch uses as well.
                    options.SwaggerDoc(apiInfo.GroupName, new OpenApiInfo {
                        Title = apiInfo.Title,
                        Version = apiInfo.Version,
                        Description = apiInfo.Description,
                        Contact = new OpenApiContact {
                            Name = apiInfo.Contact.Name,
                            Email = apiInfo.Contact.Email,
                            Url = new Uri(apiInfo.Contact.Url)
                        }
                    });
                }
                // With groups, a document lists the actions of its group and those without one;
                // otherwise the one document lists every action.
                options.DocInclusionPredicate((docName, apiDesc) => apiInfo.Groups.IsEmpty() || apiDesc.GroupName == null || apiDesc.GroupName == docName);
                // Set the comments path for the Swagger JSON and UI and include xml comments.
                string xmlPath;
                // 取出所有程序集
                var assemblies = Assembly.GetEntryAssembly().GetReferencedAssemblies();
                // 过滤需要文档程序集，并加载程序集
                var names = (from item in assemblies where apiInfo.Assemblys.Contains(item.Name) select item).ToList();
                // 继续过滤出有xml文件的程序集
                names = (from item in names
                         let path = ReflectHelper.GetAssemblyPath(item.Name, n => n + ".xml")
                         where path.IsFileExists()
                         select item).ToList();
                // 按文档程序集添加
                foreach (var item in names) {
                    // Only assemblies that the entry assembly references directly, that are listed
                    // in apiInfo.Assemblys and that have an .xml file reach this loop; the entry
                    // assembly is not among its own referenced assemblies.
                    xmlPath = ReflectHelper.GetAssemblyPath(item.Name, n => n + ".xml");
                    // Supplies the summaries of operations and schemas from this file; the path is
                    // computed the same way as in the filter above.
                    options.IncludeXmlComments(xmlPath);
                    // Each loop adds another enum filter bound to that assembly's XML file; a
                    // filter describes only the enums of its own assembly.
                    options.SchemaFilter<DescribeEnumMembers>(XDocument.Load(xmlPath));
                }
                // 添加全局变量请求头验证
                options.OperationFilter<GlobalHttpHeaderFilter>();
                // 添加有关枚举的说明
                options.DocumentFilter<ApplyTagDescriptions>(apiInfo.XmlCommentPath);
            });
        }
        /// <summary>
        /// 配置使用注册的swashbuckle组件，生成文档网页
        /// </summary>
        /// <param name="app"></param>
        /// <param name="jsUrl"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UseSwaggerConfigure(this IApplicationBuilder app, string jsUrl = null) {
            // UseStaticFiles is important for wwwroot directory access
            app.UseStaticFiles();

            // 将swagger作为Json终结点提供
            app.UseSwagger();
            // 以更友好的方式启用swagger@ui(html、js、css，等)。
            app.UseSwaggerUI(c => {
                c.OAuthClientId("swaggerui");
                c.OAuthClientSecret("swaggerui");
                // A null jsUrl falls back to a relative jQuery path, which is then injected into
                // the UI page.
                jsUrl = jsUrl ?? "../webjs/jquery.min.js";
                c.InjectJavascript(jsUrl);
                // Because of the fallback, jsUrl is null-free here, so deep linking is turned off
                // only when the caller passes a value that IsEmpty reports as empty.
                if (!jsUrl.IsEmpty()) {
                    c.EnableDeepLinking();
                }

                c.DefaultModelExpandDepth(1);
                c.DefaultModelRendering(ModelRendering.Model);
                c.DefaultModelExpandDepth(1);
                // DocExpansion.None renders all operations collapsed when the page opens.
                c.DocExpansion(DocExpansion.None);
                c.OAuthRealm("swagger-realm");
                c.OAuthAppName("swagger-useragent");
                // 设置为-1 可不显示models
                c.DefaultModelsExpandDepth(-1);

                // Mirrors the documents registered in AddSwaggerServices: one UI entry per group,
                // labelled with the group name.
                if (!apiInfo.Groups.IsEmpty()) {
                    foreach (var item in apiInfo.Groups) {
                        c.SwaggerEndpoint($"/swagger/{item.GroupName}/swagger.json", $"{item.GroupName}");
                    }
                } else {
                    // EndPoints is consulted only when there are no groups; each key is used as
                    // the JSON URL and each value as its label.
                    if(apiInfo.EndPoints.IsEmpty()) {
                        c.SwaggerEndpoint($"/swagger/{apiInfo.GroupName}/swagger.json", $"{apiInfo.GroupName}");
                    }else {
                        foreach (var item in apiInfo.EndPoints) {
                            c.SwaggerEndpoint(item.Key, item.Value);
                        }
                    }
                }
                // 模型防止自定义ui时出错
                c.SupportedSubmitMethods(Enum.GetValues<SubmitMethod>());

                // The browser tab title comes from Description, not from Title.
                c.DocumentTitle = apiInfo.Description;
                // The UI page is served from an index.html embedded in this assembly instead of
                // the default page.
                c.IndexStream = () => typeof(SwaggerHelper).Assembly.GetManifestResourceStream("Dradatec.WebRefer.index.html");
            });
        }

        /// <summary>
        /// 全局http请求头
        /// </summary>
        public class GlobalHttpHeaderFilter : IOperationFilter {
            /// <summary>
            /// Despite the class name, this only reformats each operation's description by adding
            /// CRLF line breaks after closing tags; a null description stays null through the ?.
            /// chain.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Apply(OpenApiOperation operation, OperationFilterContext context) {
                // Replacements run in order; for example "<ul><li>a</li><li>b</li></ul>" becomes
                // "<ul><li>a</li>\r\n<li>b</li></ul>", then "...</ul>\r\n", then
                // "<ul>\r\n<li>a</li>\r\n<li>b</li></ul>\r\n".
                operation.Description = operation.Description?
                    .Replace("/param>", "/param>\r\n")
                    .Replace("/remarks>", "/remarks>\r\n")
                    .Replace("/returns>", "/returns>\r\n")
                    .Replace("/exception>", "/exception>\r\n")
                    .Replace("<br/>", "\r\n")
                    .Replace("</p><p>", "</p>\r\n<p>")
                    .Replace("</li><li>", "</li>\r\n<li>")
                    .Replace("</li></ul>", "</li></ul>\r\n")
                    .Replace("</li></ol>", "</li></ol>\r\n")
                    .Replace("</ul><p>", "</ul><p>\r\n")
                    .Replace("</ol><p>", "</ol><p>\r\n")
                    .Replace("<ul><li>", "<ul>\r\n<li>")
                    .Replace("<ol><li>", "<ol>\r\n<li>");
            }
        }
        /// <summary>
        ///  添加有关枚举的说明
        /// </summary>
        public class DescribeEnumMembers : ISchemaFilter {
            /// <summary>
            /// The whole XML comment file of one assembly, loaded once in AddSwaggerServices and
            /// shared by every Apply call.
            /// </summary>
            private readonly XDocument _xmlComments;
            /// <summary>
            /// Holds the text under /doc/assembly, which Apply compares with an enum's assembly
            /// name, so each filter instance describes only its own assembly's enums.
            /// </summary>
            private readonly string _xmlCommentsMemberName;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public DescribeEnumMembers(XDocument xmlComments) {
                this._xmlComments = xmlComments;
                // A file without a /doc/assembly element makes XPathSelectElement return null, and
                // the constructor then throws.
                this._xmlCommentsMemberName = xmlComments.XPathSelectElement("/doc/assembly").Value;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Apply(OpenApiSchema schema, SchemaFilterContext context) {
                // Acts only on enum types of this XML file's assembly that already have enum
                // values in their schema.
                if (schema.Enum != null && schema.Enum.Count > 0 && context.Type.IsEnum && context.Type.Assembly.GetName().Name == _xmlCommentsMemberName) {
                    if (schema.Description.IsEmpty()) {
                        schema.Description = "";
                    }

                    // Flags enums keep their schema.Enum values and get a bullet list; for example
                    // Read = 1 gives "<li>[flags] 1 = Read</li>". The (int) unboxing requires an
                    // int-based enum.
                    if (context.Type.GetCustomAttributes(typeof(FlagsAttribute), false).Length > 0) {
                        var enumFlagValues = Enum.GetValues(context.Type).Cast<object>().Select(v => "[flags] " + (int)v + " = " + Enum.GetName(context.Type, v));
                        schema.Description += "<ul >\r\n";
                        enumFlagValues.ToList().ForEach(v => schema.Description += $"<li>{v}</li>\r\n");
                        schema.Description += "</ul>\r\n";
                        // Prefixes the list marker with "</p>" so the list is placed after the
                        // description paragraph; the "<ul >" spelling with a space marks the list
                        // added here.
                        schema.Description = schema.Description.Replace("<ul >", "</p><ul >");
                    } else {
                        schema.Description += "<ol >\r\n";
                        // For ordinary enums the schema values are rebuilt as strings of the form
                        // "value-text", replacing the original values.
                        schema.Enum.Clear();
                        Enum.GetNames(context.Type).ToList().ForEach(name => {
                            // This yields the same name that was passed in, and it is used again
                            // below to fetch the member for its text.
                            var enumMemberName = context.Type
                                    .GetMember(name)[0]
                                    .Name;

                            // Enum.Parse returns a boxed enum, and casting it to int works only
                            // for enums whose underlying type is int.
                            var xmlEnumValue = ((int)Enum.Parse(context.Type, name)).ToString();

                            // Text is looked up only when the XML has the type's member
                            // T:{FullName}. Otherwise the item reads "1 = " with empty text.
                            var xmlEnumString = _xmlComments.XPathSelectElement($"//member[@name='T:{context.Type.FullName}']") == null
                                ? null
                                : XmlHelper.GetXmlValueOrNameFromModelAttribute(context.Type.GetMember(enumMemberName)[0]);

                            // For example, a member Enabled = 1 with text "Enabled" adds "<li>1 =
                            // Enabled</li>".
                            schema.Description += "<li>" + xmlEnumValue + " = " + xmlEnumString + "</li>\r\n";

                            // The same pair becomes the enum value "1-Enabled", so clients see
                            // numbers and text together.
                            schema.Enum.Add(new OpenApiString($"{xmlEnumValue}-{xmlEnumString}")
                            );
                        });
                        schema.Description += "</ol>\r\n";
                        // Closes the description paragraph before the ordered list, as in the
                        // flags branch.
                        schema.Description = schema.Description.Replace("<ol >", "</p><ol >");
                    }
                }
            }
        }
        /// <summary>
        /// 添加说明信息
        /// </summary>
        public class ApplyTagDescriptions : IDocumentFilter {
            /// <summary>
            /// Path of the single XML file given as apiInfo.XmlCommentPath; it is read again on
            /// every Apply.
            /// </summary>
            private readonly string _xmlPath;
            [MethodImpl(MethodImplOptions.NoInlining)]
            public ApplyTagDescriptions(string xmlPath) {
                this._xmlPath = xmlPath;
            }

            /// <summary>
            /// Runs once per generated document. It adds a tag for each documented controller and
            /// then appends an enum list and a class list to Info.Description, which starts as
            /// apiInfo.Description.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Apply(OpenApiDocument swaggerDoc, DocumentFilterContext context) {
                // Abstract controller bases derived from ControllerBase also match, but they get a
                // tag only if the XML has their type entry.
                var controllers = Assembly.GetEntryAssembly()?
                    .GetTypes()
                    .Where(m => typeof(ControllerBase).IsAssignableFrom(m))
                    .ToArray();
                foreach (var item in controllers) {
                    var xml = XDocument.Load(_xmlPath);
                    // Tag names drop every "Controller" substring, so "OrderController" becomes
                    // "Order" and matches the default tag of that controller's operations.
                    var path = $"/doc/members/member[@name='T:{item.FullName}']";
                    var ctrlDescription = xml.XPathSelectElement(path);
                    if (ctrlDescription != null) {
                        // Value joins the text of all child elements of the member, not only the
                        // summary.
                        var value = ctrlDescription.Value;
                        swaggerDoc.Tags.Add(new OpenApiTag {
                            Name = item.Name.Replace("Controller", ""),
                            Description = $"<p><b>{value}</b></p>"
                        });
                    }
                }
                // 向Swagger文档添加枚举说明
                var enumTypes = Assembly.GetEntryAssembly()?
                    .GetTypes()
                    .Where(m => m.IsEnum)
                    .ToArray();

                var enumList = new StringBuilder("<ul>");
                // Only enums with a T: entry in the XML add a list item; undocumented enums are
                // skipped.
                foreach (var enumType in enumTypes) {
                    var doc = XDocument.Load(_xmlPath);
                    var subDoc = XDocument.Load(_xmlPath);

                    var mapNode = subDoc
                        .XPathSelectElement($"//member[@name='T:{enumType.FullName}']");

                    if (mapNode != null) {
                        // 获取枚举中文注释//summary
                        var defineComment = doc.XPathSelectElement($"//member[@name='T:{enumType.FullName}']").Value;

                        enumList.Append($"<li>{defineComment}</li>");
                    }
                }
                // Appended on each Apply, so every document gets its own copy of the list.
                swaggerDoc.Info.Description += enumList + @"</ul></div>";
                // 向Swagger文档添加类说明
                var classTypes = Assembly.GetEntryAssembly()?
                    .GetTypes()
                    .Where(m => m.IsClass && !typeof(ControllerBase).IsAssignableFrom(m) && !typeof(Attribute).IsAssignableFrom(m) && !m.FullName.Contains("<>"))
                    .ToArray();
                var classList = new StringBuilder("<ul class='models-ul'>");
                foreach (var classType in classTypes) {
                    var doc = XDocument.Load(_xmlPath);
                    // Classes without an XML entry still add an empty list item.
                    var defineComment = doc.XPathSelectElement($"//member[@name='T:{classType.FullName}']")?.Value ?? "";
                    classList.Append($"<li>{defineComment}</li>");
                }

                // The class list comes after the enum list in the same description.
                swaggerDoc.Info.Description += classList + @"</ul></div>";
            }
        }
    }
}
