// Stand-in for the .NET Framework's System.Management (WMI; Mono's throws NotImplementedException):
// only what the MFA dialog calls to read the processor id of WMI's Win32_Processor class. Each
// processor block of /proc/cpuinfo is one instance; its ProcessorId is that block's "model name"
// field (e.g. "Intel(R) Xeon(R) Processor"), the line that names the processor.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class ManagementClass
    {
        public ManagementClass(string path)
        {
        }

        public ManagementObjectCollection GetInstances()
        {
            var processors = new List<ManagementObject>();
            foreach (string line in File.ReadAllLines("/proc/cpuinfo"))
            {
                string[] field = line.Split(new[] { ':' }, 2);
                if (field[0].Trim() == "model name")
                {
                    processors.Add(new ManagementObject(field[1].Trim()));
                }
            }
            return new ManagementObjectCollection(processors);
        }
    }

    public class ManagementObjectCollection : IEnumerable<ManagementObject>
    {
        private readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public IEnumerator<ManagementObject> GetEnumerator() => objects.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ManagementObject
    {
        internal ManagementObject(string processorId)
        {
            Properties = new PropertyDataCollection(processorId);
        }

        public PropertyDataCollection Properties { get; }
    }

    public class PropertyDataCollection
    {
        private readonly string processorId;

        internal PropertyDataCollection(string processorId)
        {
            this.processorId = processorId;
        }

        /// <summary>Only "ProcessorId" is held.</summary>
        public PropertyData this[string propertyName] => new PropertyData(processorId);
    }

    public class PropertyData
    {
        internal PropertyData(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }
}
