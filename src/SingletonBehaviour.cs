/*
 * On first access, finds an active T in the scene and caches it; subclasses may also set instance_
 * directly. If none is found, or the cached object is destroyed, the next access searches again.
 */
using UnityEngine;

public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T instance_;
    public static T instance
    {
        get
        {
            if (instance_ == null)
            {
                instance_ = (T)FindObjectOfType(typeof(T));
            }
            return instance_;
        }

    }
}
