/*
 * Routes simulated server requests by name to handler methods. ServerHandlerController is the base
 * that handler classes extend. On first access, the ServerHandlerManager singleton scans the
 * assembly for its subclasses and creates one instance of each. It registers every public method
 * carrying ServerHandlerAttribute under that attribute's name. Invoke then looks up a route and
 * calls the bound delegate with the raw JSON parameter string.
 */
using LitJson;
using ServerSimulation;
using UnityEngine;

using System.Collections.Generic;
using System;
using System.Reflection;



namespace ServerSimulation
{
	/// <summary>
	/// Server handler controller.
	/// </summary>
    public class ServerHandlerController {		
		
		/// <summary>
		/// Reads the current player's id on every access rather than caching it.
		/// </summary>
		public int udid {get{ return PersistenceDataManager.Player.id;}}
		
		public string ToJsonString(MessageBase messageBase){
			return JsonMapper.ToJson(messageBase);
		}
		
		public string ToJsonString(PackageMessage packageMessage){
			return JsonMapper.ToJson(packageMessage);
		}
    }
	
	/// <summary>
/// Server handler manager.
/// </summary>
public class ServerHandlerManager{
	
    static ServerHandlerManager instance;

    /// <summary>
    /// Maps each route name to a delegate bound to a specific controller instance.
    /// </summary>
    public Dictionary<string, ServerExcuteDelegate> messageHandlers = new Dictionary<string, ServerExcuteDelegate>();
	
	public List<ServerHandlerController> allControllers = new List<ServerHandlerController>();
    public static ServerHandlerManager Instance
    {
        get
        {
            // Created lazily with no locking; the constructor performs the whole reflection scan.
            if (instance == null)
            {
                instance = new ServerHandlerManager();
            }
            return instance;
        }
    }



    public ServerHandlerManager()
    {
        // Each subclass needs a public parameterless constructor for Activator.CreateInstance to
        // succeed.
        List<Type> controllers = GetAllSubClass<ServerHandlerController>();
        foreach (Type controllerType in controllers)
        {
            RegisterController(Activator.CreateInstance(controllerType) as ServerHandlerController);
        }
    }

    List<Type> GetAllSubClass<T>()
    {
        List<Type> list = new List<Type>();
        Type[] ts = Assembly.GetAssembly(typeof(T)).GetTypes();
        foreach (Type item in ts)
        {
            // Walks the base-type chain, so indirect subclasses are included and the base class
            // itself is not.
            if (!IsSubClassOf(item, typeof(T)))            
                continue;            
            list.Add(item);
        }
        return list;
    }

    bool IsSubClassOf(Type type, Type baseType)
    {
        Type b = type.BaseType;
        while (b != null)
        {
            if (b.Equals(baseType))
            {
                return true;
            }
            b = b.BaseType;
        }
        return false;
    }



    public void UnregisterController(ServerHandlerController controller)
    {
        MethodInfo[] methods = controller.GetType().GetMethods();
        foreach (MethodInfo method in methods)
        {
            // Only the first ServerHandlerAttribute on a method is used.
            object[] attrs = method.GetCustomAttributes(typeof(ServerHandlerAttribute), false);
            if (attrs == null || attrs.Length == 0)            
                continue;
            
            ServerHandlerAttribute attribute = attrs[0] as ServerHandlerAttribute;
            if (attribute == null)
                continue;

            UnregisterHandler(attribute.name);
        }		
		allControllers.Remove(controller);
    }

    public void RegisterController(ServerHandlerController controller)
    {
        MethodInfo[] methods = controller.GetType().GetMethods();
        foreach (MethodInfo method in methods)
        {
            object[] attrs = method.GetCustomAttributes(typeof(ServerHandlerAttribute), false);
			if (attrs == null || attrs.Length == 0)            
				continue;
			
            ServerHandlerAttribute attribute = attrs[0] as ServerHandlerAttribute;
            if (attribute == null)
                continue;
			
            // CreateDelegate binds by method name to this instance; the method's signature must
            // match ServerExcuteDelegate or the call throws.
            ServerExcuteDelegate customDelegate = Delegate.CreateDelegate(typeof(ServerExcuteDelegate), controller, method.Name) as ServerExcuteDelegate;
            RegisterHandler(attribute.name, customDelegate);
        }		
		allControllers.Add(controller);
    }

    public void RegisterHandler(string messageName, ServerExcuteDelegate customNetworkMessageDelegate)
    {
        // Add throws if two handlers claim the same route name.
        messageHandlers.Add(messageName, customNetworkMessageDelegate);
    }

    public void UnregisterHandler(string messageName)
    {
        messageHandlers.Remove(messageName);
    }		
    public string Invoke(string url,string param)
    {
        ServerExcuteDelegate handler;
        if (messageHandlers.TryGetValue(url, out handler))
        {
            return handler(param);
        }
        // Unknown routes yield an empty string rather than an error.
        return string.Empty;
    }
}
}
