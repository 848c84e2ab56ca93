// Stand-in for WMI through System.Management, which Windows serves and Mono does not (its
// InvokeMethod throws NotImplementedException). It keeps only the members that FileScanner calls
// and answers one query: GetSecurityDescriptor on Win32_LogicalFileSecuritySetting.path='<file>'
// (backslashes and quotes escaped with a backslash),
// whose Descriptor's Owner has this machine's name as Domain and the file's owner, read from the
// file system, as Name. A file that does not exist throws, as WMI does.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Mono.Unix;

namespace System.Management
{
    public class ManagementBaseObject
    {
        public PropertyDataCollection Properties { get; } = new PropertyDataCollection();
    }

    public class PropertyDataCollection
    {
        readonly Dictionary<string, PropertyData> properties = new Dictionary<string, PropertyData>();

        public PropertyData this[string propertyName]
        {
            get { return properties[propertyName]; }
        }

        internal void Add(string propertyName, object value)
        {
            properties[propertyName] = new PropertyData { Value = value };
        }
    }

    public class PropertyData
    {
        public object Value { get; internal set; }
    }

    public class InvokeMethodOptions
    {
    }

    public class ManagementObject : ManagementBaseObject
    {
        const string fileSecurityPath = "Win32_LogicalFileSecuritySetting.path='";
        readonly string path;

        public ManagementObject(string path)
        {
            this.path = path;
        }

        public ManagementBaseObject InvokeMethod(string methodName, ManagementBaseObject inParameters, InvokeMethodOptions options)
        {
            if (methodName != "GetSecurityDescriptor" || !path.StartsWith(fileSecurityPath) || !path.EndsWith("'"))
                throw new NotSupportedException("Only GetSecurityDescriptor on a Win32_LogicalFileSecuritySetting is answered.");

            string fileName = Regex.Unescape(path.Substring(fileSecurityPath.Length, path.Length - fileSecurityPath.Length - 1));
            ManagementBaseObject owner = new ManagementBaseObject();
            owner.Properties.Add("Name", new UnixFileInfo(fileName).OwnerUser.UserName);
            owner.Properties.Add("Domain", Environment.MachineName);

            ManagementBaseObject descriptor = new ManagementBaseObject();
            descriptor.Properties.Add("Owner", owner);
            ManagementBaseObject result = new ManagementBaseObject();
            result.Properties.Add("Descriptor", descriptor);
            return result;
        }
    }
}
