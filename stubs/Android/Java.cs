// Stand-in for Mono.Android's Java.Lang, Java.IO and Android.Runtime: managed peers over plain
// .NET objects and files; only the members the app calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    public interface ICharSequence
    {
    }

    public sealed class String : Object, ICharSequence
    {
        private readonly string m_Value;

        public String(string value)
        {
            m_Value = value;
        }

        public override string ToString() => m_Value;
    }

    public sealed class Integer : Object
    {
        private readonly int m_Value;

        public Integer(int value)
        {
            m_Value = value;
        }

        public int IntValue() => m_Value;
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            Path = System.IO.Path.GetFullPath(path);
        }

        public File(File parent, string child) : this(System.IO.Path.Combine(parent.Path, child))
        {
        }

        public string Path { get; private set; }
        public string AbsolutePath => Path;

        /// <summary>The absolute path with "." and ".." resolved.</summary>
        public string CanonicalPath => Path;

        public bool SetReadable(bool readable, bool ownerOnly) => true;

        public bool CreateNewFile()
        {
            if (System.IO.File.Exists(Path))
                return false;
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(Path));
            System.IO.File.WriteAllBytes(Path, new byte[0]);
            return true;
        }
    }

    public class FileOutputStream : Java.Lang.Object
    {
        private readonly System.IO.FileStream m_Stream;

        public FileOutputStream(File file)
        {
            m_Stream = new System.IO.FileStream(file.Path, System.IO.FileMode.Create);
        }

        public void Write(byte[] buffer) => m_Stream.Write(buffer, 0, buffer.Length);

        protected override void Dispose(bool disposing) => m_Stream.Dispose();
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    /// <summary>Resource ids of the app are final here; there is nothing to update.</summary>
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }

    /// <summary>
    /// Maps Java class names to managed types, through the tables that binding assemblies register
    /// for their packages. No Java object comes from a Java side here, so none is looked up.
    /// </summary>
    public static class TypeManager
    {
        public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups)
        {
        }

        /// <summary>The managed name of a "java/name:Managed.Name" entry, or null.</summary>
        public static string LookupTypeMapping(string[] mappings, string javaType)
        {
            return mappings.Where(m => m.StartsWith(javaType + ":")).Select(m => m.Substring(javaType.Length + 1)).FirstOrDefault();
        }
    }
}
