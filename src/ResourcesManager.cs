 /*
  * Loads assets from Resources by type and either a resource id or a name. The id overload looks
  * the id up in CoreStaticDataManager to get a resource name and passes it to the name overload.
  * That overload builds a folder path from the type with GetResourePath and calls Resources.Load,
  * logging a warning when nothing is found.
  */
 using UnityEngine;

        public class ResourcesManager
        {
            /// <summary>
            /// Prefix for the Monster, Map and Item folders; for example Monster loads from
            /// MainGame/Monster.
            /// </summary>
            public static readonly string MainGameResourePath = "MainGame/";

            /// <summary>
            /// 根据资源id获取资源
            /// </summary>
            public static T GetResoure<T>(ResourcesType _type, int _id)
            {
                object tempResoures = null;
                // An id with no entry returns null cast to T before any load is tried.
                if (CoreStaticDataManager.instance.GetResourceById(_id) == null) return (T)tempResoures;
                if (_id == 40014)
                {
                    Debug.Log("nimabi :" + CoreStaticDataManager.instance.GetResourceById(_id).str_ResourceName);
                }
                tempResoures = GetResoure<T>(_type, CoreStaticDataManager.instance.GetResourceById(_id).str_ResourceName);
                return (T)tempResoures;

            }

            /// <summary>
            /// 根据资源名获取资源
            /// </summary>
            public static T GetResoure<T>(ResourcesType _type, string _name)
            {
                object temp = null;

                try
                {
                    // For example type Effect and name Fire load NewEffect/Fire; typeof(T) limits
                    // the match to assets of that type.
                    temp = Resources.Load(GetResourePath(_type) + "/" + _name, typeof(T));

                    if (temp == null)
                    {
                        Debug.LogWarning("Con't find resoure...! : " + _name + "_____" + _type.ToString());
                        Debug.LogWarning("要么王小明命名错误，要么赵大海的小弟表填错了~~~反正老子找不到楼上的资源！！！关我吊事");
                    }
                }
                catch
                {
                    // Any exception thrown while loading is logged with the name and turned into
                    // default(T).
                    Debug.LogWarning("Con't find resoure..." + _name);
                    return default(T);
                }

                return (T)temp;
            }
             
            static string GetResourePath(ResourcesType _type)
            {
                // Role, Skill, UI and Sound load from a folder named after the type, Effect from
                // that name prefixed with New, and Monster, Map and Item from under MainGame/.
                switch (_type)
                {
                    case ResourcesType.Role:
                        return _type.ToString();
                    case ResourcesType.Effect:
                        return "New" + _type.ToString();
                    case ResourcesType.Skill:
                        return _type.ToString();
                    case ResourcesType.UI:
                        return _type.ToString();
                    case ResourcesType.Monster:
                        return MainGameResourePath + _type.ToString();
                    case ResourcesType.Map:
                        return MainGameResourePath + _type.ToString();
                    case ResourcesType.Sound:
                        return _type.ToString();
                    case ResourcesType.Item:
                        return MainGameResourePath + _type.ToString();
                }
                // Types not listed give an empty folder, so the load path becomes a slash followed
                // by the name.
                return string.Empty;
            }
        }
