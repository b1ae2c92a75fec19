using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;

namespace Tests.UserManagement
{
    /// <summary>
    /// A stand-in for the host's managers around UserMgr and LicenseMgr (the infrastructure that
    /// starts them is not part of these tests): every interface call is recorded; a call that returns
    /// an interface gets the stand-in of that interface; answers can be set per method name.
    /// </summary>
    public class HostFake : RealProxy
    {
        private static readonly Dictionary<Type, object> s_objFakes = new Dictionary<Type, object>();
        public static readonly List<string> Calls = new List<string>();
        public static readonly Dictionary<string, Func<object[], object>> Answers = new Dictionary<string, Func<object[], object>>();

        private HostFake(Type objType) : base(objType)
        {
        }

        public static void Reset()
        {
            Calls.Clear();
            Answers.Clear();
        }

        public static T Of<T>()
        {
            return (T)Of(typeof(T));
        }

        private static object Of(Type objType)
        {
            object objFake;
            if (!s_objFakes.TryGetValue(objType, out objFake))
            {
                objFake = new HostFake(objType).GetTransparentProxy();
                s_objFakes[objType] = objFake;
            }
            return objFake;
        }

        public override IMessage Invoke(IMessage objMessage)
        {
            IMethodCallMessage objCall = (IMethodCallMessage)objMessage;
            MethodInfo objMethod = (MethodInfo)objCall.MethodBase;
            lock (Calls)
            {
                Calls.Add(objMethod.Name + "(" + string.Join(",", Array.ConvertAll(objCall.Args, a => Convert.ToString(a))) + ")");
            }
            object objResult = null;
            Func<object[], object> objAnswer;
            if (Answers.TryGetValue(objMethod.Name, out objAnswer))
            {
                objResult = objAnswer(objCall.Args);
            }
            else if (objMethod.ReturnType.IsInterface)
            {
                objResult = Of(objMethod.ReturnType);
            }
            else if (objMethod.ReturnType.IsValueType && objMethod.ReturnType != typeof(void))
            {
                objResult = Activator.CreateInstance(objMethod.ReturnType);
            }
            return new ReturnMessage(objResult, objCall.Args, objCall.ArgCount, objCall.LogicalCallContext, objCall);
        }

        public static bool Called(string strStart)
        {
            lock (Calls)
            {
                return Calls.Exists(c => c.StartsWith(strStart));
            }
        }

        /// <summary>
        /// Runs objStep on the UI thread every 200 ms while a modal dialog is up, until it returns true.
        /// </summary>
        public static void WhileModal(Func<bool> objStep)
        {
            Timer objTimer = new Timer();
            objTimer.Interval = 200;
            objTimer.Tick += delegate { if (objStep()) objTimer.Stop(); };
            objTimer.Start();
        }

        public static T OpenForm<T>() where T : Form
        {
            foreach (Form objForm in Application.OpenForms)
            {
                if (objForm is T && objForm.Visible)
                {
                    return (T)objForm;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// The host's resource strings: the name of each string stands for its text.
    /// </summary>
    public class NameResources : System.Resources.ResourceManager
    {
        public override string GetString(string strName)
        {
            return strName;
        }

        public override string GetString(string strName, System.Globalization.CultureInfo objCulture)
        {
            return strName;
        }
    }
}
