// Stand-in for the Qimen cloud SDK (QimenCloud.Api): the request contract and a base class that the
// scene request classes (QimenCloud.Api.sceneqimen.*, QimenCloud.Api.scenea1q40taq0j.*) derive from.
using System.Collections.Generic;

namespace QimenCloud.Api
{
    /// <summary>A Qimen API request whose reply is read into <typeparamref name="T"/>.</summary>
    public interface IQimenCloudRequest<out T> where T : QimenCloudResponse
    {
        /// <summary>The API method name, sent as "method".</summary>
        string GetApiName();

        /// <summary>The application parameters of the call, by their API names.</summary>
        IDictionary<string, string> GetParameters();

        /// <summary>The app key of the target application (sent as "target_app_key"), or null.</summary>
        string GetTargetAppKey();
    }

    /// <summary>
    /// Base of the scene requests: a subclass gives its API name and its parameters (null values are
    /// left out of the call); the target app key is kept here.
    /// </summary>
    public abstract class BaseQimenCloudRequest<T> : IQimenCloudRequest<T> where T : QimenCloudResponse
    {
        private string targetAppKey;

        public abstract string GetApiName();

        public abstract IDictionary<string, string> GetParameters();

        public void SetTargetAppKey(string targetAppKey)
        {
            this.targetAppKey = targetAppKey;
        }

        public string GetTargetAppKey()
        {
            return targetAppKey;
        }
    }
}
