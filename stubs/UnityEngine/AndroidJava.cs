// Stand-in for Unity's AndroidJavaObject, AndroidJavaClass and AndroidJavaRunnable: calls go by Java class name to the plain C# classes of stubs/AndroidHost.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        internal readonly Type javaType;
        internal readonly object target;

        public AndroidJavaObject(string className, params object[] args)
        {
            javaType = AndroidHost.Host.JavaClass(className);
            object[] values = Unwrap(args);
            // java.lang.String maps to System.String, which has no constructor taking a string.
            target = javaType == typeof(string) ? values[0] : Activator.CreateInstance(javaType, values);
        }

        internal AndroidJavaObject(Type javaType, object target)
        {
            this.javaType = javaType;
            this.target = target;
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(target.GetType(), target, methodName, args);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(javaType, null, methodName, args);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return Convert<ReturnType>(Invoke(javaType, null, methodName, args));
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Static;
            FieldInfo field = javaType.GetField(fieldName, flags);
            if (field != null)
            {
                return Convert<FieldType>(field.GetValue(null));
            }
            PropertyInfo property = javaType.GetProperty(fieldName, flags);
            if (property == null)
            {
                // A name with neither a public static field nor a property throws a plain
                // Exception here, where Unity raises AndroidJavaException with a NoSuchFieldError
                // message.
                throw new Exception("java.lang.NoSuchFieldError: " + javaType.Name + "." + fieldName);
            }
            return Convert<FieldType>(property.GetValue(null));
        }

        private static T Convert<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return value == null ? default(T) : (T)(object)new AndroidJavaObject(value.GetType(), value);
            }
            return (T)value;
        }

        private static object[] Unwrap(object[] args)
        {
            object[] values = new object[args == null ? 0 : args.Length];
            for (int i = 0; i < values.Length; i++)
            {
                AndroidJavaObject obj = args[i] as AndroidJavaObject;
                values[i] = obj != null ? obj.target : args[i];
            }
            return values;
        }

        private static object Invoke(Type type, object instance, string methodName, object[] args)
        {
            object[] values = Unwrap(args);
            BindingFlags flags = BindingFlags.Public | (instance == null ? BindingFlags.Static : BindingFlags.Instance);
            foreach (MethodInfo method in type.GetMethods(flags))
            {
                // The first public method that has this name and whose parameters accept the
                // unwrapped values by runtime type is called, unlike Unity, which picks the Java
                // method by a signature built from the argument types.
                if (method.Name != methodName || !Fits(method.GetParameters(), values))
                {
                    continue;
                }
                try
                {
                    return method.Invoke(instance, values);
                }
                catch (TargetInvocationException e)
                {
                    // An exception from the called method comes out as itself, with its own type
                    // and stack trace, where Unity wraps a Java exception in AndroidJavaException.
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
            // No fitting method gives a plain Exception here, where Unity raises
            // AndroidJavaException for a NoSuchMethodError.
            throw new Exception("java.lang.NoSuchMethodError: " + type.Name + "." + methodName + " with " + values.Length + " arguments");
        }

        private static bool Fits(ParameterInfo[] parameters, object[] values)
        {
            if (parameters.Length != values.Length)
            {
                return false;
            }
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i] == null ? parameters[i].ParameterType.IsValueType : !parameters[i].ParameterType.IsInstanceOfType(values[i]))
                {
                    return false;
                }
            }
            return true;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(AndroidHost.Host.JavaClass(className), null)
        {
        }
    }
}
