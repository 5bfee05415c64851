/*
 * Supplies the Web API help-page documentation hooks. XmlDocumentationProvider opens the XML file
 * at the given path once and keeps an XPath navigator over it, but every lookup member returns
 * null. The SetDocumentationProvider extension takes a provider and does nothing with it.
 */
namespace Dradatec.WebapiRefer
{
	using System.Reflection;
	using System.Web.Http;
	using System.Web.Http.Controllers;
	using System.Web.Http.Description;
	using System.Xml.XPath;
    using System;

	public static class HelpPageConfigurationExtensions
	{
		public static void SetDocumentationProvider(this HttpConfiguration config, IDocumentationProvider documentationProvider)
		{
		}
	}

	public class XmlDocumentationProvider : IDocumentationProvider
	{
		XPathNavigator _documentNavigator;

		/// <summary>
		/// XPathDocument reads and parses the whole file here, so a missing path or malformed XML
		/// fails when the provider is constructed rather than at lookup time.
		/// </summary>
		public XmlDocumentationProvider(string documentPath)
		{
			XPathDocument xpath = new XPathDocument(documentPath);
			this._documentNavigator = xpath.CreateNavigator();
		}


		public string GetDocumentation(HttpControllerDescriptor controllerDescriptor)
		{
			return null;
		}

		public virtual string GetDocumentation(HttpActionDescriptor actionDescriptor)
		{
            return null;
        }

		public virtual string GetDocumentation(HttpParameterDescriptor parameterDescriptor)
		{
			return null;
		}

		public string GetResponseDocumentation(HttpActionDescriptor actionDescriptor)
		{
			return null;
		}

		XPathNavigator GetActionNode(HttpActionDescriptor actionDescriptor)
		{
			return null;
		}

		static string GetMethodName(MethodInfo method)
		{
			return null;
		}

		static string GetModelDocumentation(XPathNavigator k, string n)
		{
			return null;
		}

		static string GetTypeName(Type type)
		{
			return null;
		}

		XPathNavigator GetControllerNode(HttpControllerDescriptor controllerDescriptor)
		{
			return null;
		}
	}
}
