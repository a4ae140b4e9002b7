// Stand-in for the .NET Framework's System.Management (WMI; Mono's throws NotImplementedException):
// only what the MFA dialog calls to read the processor id of WMI's Win32_Processor class. Each
// processor block of /proc/cpuinfo (blocks are separated by a blank line and start with "processor")
// is one instance. Its ProcessorId is that block's "model name" field (e.g. "Intel(R) Xeon(R)
// Processor", x86); where the block has none (64-bit Arm), it is the identification Arm kernels print
// instead: the values of "CPU implementer", "CPU variant", "CPU part" and "CPU revision", in that
// order, joined by single spaces (e.g. "0x41 0x3 0xd0c 1").
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementClass : IDisposable
    {
        public ManagementClass(string path)
        {
        }

        public void Dispose()
        {
        }

        public ManagementObjectCollection GetInstances()
        {
            var processors = new List<ManagementObject>();
            foreach (string block in Regex.Split(File.ReadAllText("/proc/cpuinfo").Trim(), @"\n\s*\n"))
            {
                if (!block.StartsWith("processor"))
                {
                    continue;
                }
                var fields = new Dictionary<string, string>();
                foreach (string line in block.Split('\n'))
                {
                    string[] field = line.Split(new[] { ':' }, 2);
                    if (field.Length == 2)
                    {
                        fields[field[0].Trim()] = field[1].Trim();
                    }
                }
                processors.Add(new ManagementObject(fields.TryGetValue("model name", out string modelName)
                    ? modelName
                    : string.Join(" ", new[] { "CPU implementer", "CPU variant", "CPU part", "CPU revision" }.Select(name => fields[name]))));
            }
            return new ManagementObjectCollection(processors);
        }
    }

    public class ManagementObjectCollection : IEnumerable<ManagementObject>, IDisposable
    {
        private readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public IEnumerator<ManagementObject> GetEnumerator() => objects.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public void Dispose()
        {
        }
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
