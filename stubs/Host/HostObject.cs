// Stand-in for the host IDE's object model: the COM objects (CCPROJECTLib, BraraDor, CCOPTIONSLib, CCLANGLib
// interfaces) that the IDE hands to these parts. Each host object is a plain class in HostModel.cs holding what a
// project description file gave it (see HostModel.Load). HostProxy lets such an object pass as the interfaces it
// stands for: an interface call runs the plain member of the same name, so each class has only the called members.
using System;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Host
{
    /// <summary>
    /// A host object; Proxy is what the code gets, typed as the interfaces in Serves.
    /// </summary>
    public abstract class HostObject
    {
        private object _proxy;

        protected abstract Type[] Serves { get; }

        public object Proxy
        {
            get { return _proxy ?? (_proxy = new HostProxy(this).GetTransparentProxy()); }
        }

        internal static object Wrap(object o)
        {
            return o is HostObject ? ((HostObject)o).Proxy : o;
        }

        internal static object Unwrap(object o)
        {
            HostProxy proxy = o != null && RemotingServices.IsTransparentProxy(o) ? RemotingServices.GetRealProxy(o) as HostProxy : null;
            return proxy != null ? proxy.Target : o;
        }

        private class HostProxy : RealProxy, IRemotingTypeInfo
        {
            public readonly HostObject Target;

            public HostProxy(HostObject target) : base(target.Serves[0])
            {
                Target = target;
            }

            public string TypeName { get; set; }

            public bool CanCastTo(Type type, object o)
            {
                return Array.Exists(Target.Serves, t => type.IsAssignableFrom(t));
            }

            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                object[] args = Array.ConvertAll(call.Args, Unwrap);
                MethodInfo method = Target.GetType().GetMethod(call.MethodName, BindingFlags.Public | BindingFlags.Instance);
                if (method == null)
                {
                    return new ReturnMessage(new NotImplementedException("The host stand-in has no " + Target.GetType().Name + "." + call.MethodName), call);
                }
                try
                {
                    object result = Wrap(method.Invoke(Target, args));
                    Type type = ((MethodInfo)call.MethodBase).ReturnType;
                    if (result != null && type != typeof(void) && !type.IsInstanceOfType(result))
                    {
                        return new ReturnMessage(new InvalidCastException("The host stand-in's " + Target.GetType().Name + "." + call.MethodName + " gives no " + type.Name), call);
                    }
                    return new ReturnMessage(result, Array.ConvertAll(args, Wrap), args.Length, call.LogicalCallContext, call);
                }
                catch (TargetInvocationException ex)
                {
                    return new ReturnMessage(ex.InnerException, call);
                }
            }
        }
    }
}
