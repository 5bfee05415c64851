/*
 * Holds one request for the AI page: the module, prompt, content to send, provider key, model name
 * and a streaming flag, each a plain field-backed property with no validation.
 */
using System.Reflection;
using Dradatec.ApiSdk;

namespace Dradatec.Information.WebUI.Admin.ViewModels {
    /// <summary>
    /// 开放人工智能视图模型
    /// </summary>
    public class Mis_OpenAIViewModel {
        private AiModule module;
        /// <summary>
        /// 模块
        /// </summary>
        public AiModule Module {
            get { return module;}
            set { module = value;}
        }

        /// <summary>
        /// Prompt and Content are separate strings; this class neither joins nor checks them.
        /// </summary>
        private string prompt;
        /// <summary>
        /// 提示词
        /// </summary>
        public string Prompt {
            get { return prompt;}
            set { prompt = value;}
        }

        private string content;
        /// <summary>
        /// 发送内容
        /// </summary>
        public string Content {
            get { return content;}
            set { content = value;}
        }
        /// <summary>
        /// No check here, so an empty or null key passes through unchanged.
        /// </summary>
        private string providerKey;
        /// <summary>
        /// 访问的提供商
        /// </summary>
        public string ProviderKey {
            get { return providerKey;}
            set { providerKey = value;}
        }
        
        private string model;
        /// <summary>
        /// 模型名称
        /// </summary>
        public string Model {
            get { return model;}
            set { model = value;}
        }

        /// <summary>
        /// Defaults to true, so a request built without setting it asks for streamed output.
        /// </summary>
        private bool isStream = true;
        /// <summary>
        /// 是否流式输出
        /// </summary>
        public bool IsStream {
            get { return isStream;}
            set { isStream = value;}
        }
    }
}
