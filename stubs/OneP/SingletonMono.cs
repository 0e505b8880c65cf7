// Stand-in for the OneP asset-store plugin: the singleton MonoBehaviour base that ScreenHandler
// reaches the grid through.
using UnityEngine;

namespace OneP.Samples
{
    public class SingletonMono<T> : MonoBehaviour where T : SingletonMono<T>
    {
        /// <summary>The live T: the last one awoken.</summary>
        public static T instance { get; private set; }

        protected virtual void Awake()
        {
            instance = (T)this;
        }
    }
}
