// Replacement for the IEC 61850 client library's common types (namespace IEC61850.Common):
// only the members that Form1 calls, written from those calls. See README.md.
using System;
using System.Collections;
using System.Collections.Generic;

namespace IEC61850.Common
{
    public enum ACSIClass { ACSI_CLASS_DATA_OBJECT }

    public enum FunctionalConstraint { ST, MX, DC }

    [Flags]
    public enum TriggerOptions { DATA_CHANGED = 1, INTEGRITY = 2 }

    public enum MmsType { MMS_ARRAY, MMS_BOOLEAN, MMS_INTEGER, MMS_UNSIGNED, MMS_FLOAT, MMS_VISIBLE_STRING }

    /// <summary>
    /// A value read from the device: a scalar whose text is in invariant culture, or an array of
    /// values (a data set's members).
    /// </summary>
    public class MmsValue : IEnumerable
    {
        private readonly MmsType type;
        private readonly string text;
        private readonly List<MmsValue> elements = new List<MmsValue>();

        public MmsValue(MmsType type, string text)
        {
            this.type = type;
            this.text = text;
        }

        public MmsValue(List<MmsValue> elements) : this(MmsType.MMS_ARRAY, null)
        {
            this.elements = elements;
        }

        public new MmsType GetType()
        {
            return type;
        }

        public int Size()
        {
            return elements.Count;
        }

        public MmsValue GetElement(int index)
        {
            return elements[index];
        }

        public IEnumerator GetEnumerator()
        {
            return elements.GetEnumerator();
        }

        public override string ToString()
        {
            return text;
        }

        public static DateTimeOffset MsTimeToDateTimeOffset(ulong msTime)
        {
            return DateTimeOffset.FromUnixTimeMilliseconds((long)msTime);
        }
    }

    /// <summary>
    /// The type of a data attribute and its size: the bit width of a number, the maximum length
    /// of a string, 1 for a boolean.
    /// </summary>
    public class MmsVariableSpecification
    {
        private readonly MmsType type;
        private readonly int size;

        public MmsVariableSpecification(MmsType type, int size)
        {
            this.type = type;
            this.size = size;
        }

        public new MmsType GetType()
        {
            return type;
        }

        public int Size()
        {
            return size;
        }
    }

    /// <summary>
    /// Splits the "name[FC]" entries that IedConnection.GetDataDirectoryFC returns.
    /// </summary>
    public static class ObjectReference
    {
        public static string getElementName(string entry)
        {
            return entry.Substring(0, entry.IndexOf('['));
        }

        public static FunctionalConstraint getFC(string entry)
        {
            int start = entry.IndexOf('[') + 1;
            return (FunctionalConstraint)Enum.Parse(typeof(FunctionalConstraint), entry.Substring(start, entry.IndexOf(']') - start));
        }
    }
}
