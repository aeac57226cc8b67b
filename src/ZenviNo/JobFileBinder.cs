/*
 * Restricts which types binary deserialization may create. BindToType resolves the requested name
 * and throws SerializationException unless Allowed accepts the type. Allowed checks recursively
 * through array element types and generic arguments.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using HalconDotNet;

namespace ZenviNo
{
    /// <summary>
    /// 导入流程、模块文件时只还原本程序、插件和Halcon的类型，以及它们字段所用的基础类型和泛型集合，其他类型拒绝
    /// </summary>
    public class JobFileBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !Allowed(type))
                throw new SerializationException(typeName);
            return type;
        }

        private static bool Allowed(Type type)
        {
            if (type.HasElementType)
                return Allowed(type.GetElementType());
            // Every generic argument must pass as well, so List<int> is accepted, but a generic
            // collection of a type from an unlisted assembly is refused.
            if (type.IsGenericType && !type.GetGenericArguments().All(Allowed))
                return false;
            Assembly assembly = type.Assembly;
            if (assembly == typeof(Cthread).Assembly || assembly == typeof(HImage).Assembly
                || PluginSerice.s_PluginDic.Values.Any(p => p.ModuleObjType.Assembly == assembly))
                return true;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(object)
                || type.Namespace == "System.Collections.Generic";
        }
    }
}
