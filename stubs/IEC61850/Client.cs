// Replacement for the IEC 61850 client library (namespace IEC61850.Client): only the members that
// Form1 calls, written from those calls. It talks to the stand-in IED of stubs/IedStandIn in its
// own line-based text exchange (tab-separated fields), not in MMS. See README.md.
using IEC61850.Common;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace IEC61850.Client
{
    /// <summary>
    /// Every refusal: nothing listening, a lost connection, or an error that the device answers.
    /// </summary>
    public class IedConnectionException : Exception
    {
        public IedConnectionException(string message) : base(message)
        {
        }
    }

    public delegate void ReportHandler(Report report, object parameter);

    public enum ReasonForInclusion { NOT_INCLUDED, DATA_CHANGE, INTEGRITY }

    public class IedConnection
    {
        private TcpClient client;
        private StreamWriter writer;
        private BlockingCollection<string> answers;
        private readonly object requestLock = new object();
        private const int AnswerTimeout = 5000;
        internal readonly ConcurrentDictionary<string, Action<Report>> reportHandlers = new ConcurrentDictionary<string, Action<Report>>();

        public void Connect(string hostname, int tcpPort)
        {
            if (client != null)
                client.Close();
            try
            {
                client = new TcpClient(hostname, tcpPort);
            }
            catch (SocketException e)
            {
                throw new IedConnectionException(e.Message);
            }
            NetworkStream stream = client.GetStream();
            writer = new StreamWriter(stream) { AutoFlush = true, NewLine = "\n" };
            StreamReader reader = new StreamReader(stream);
            BlockingCollection<string> received = answers = new BlockingCollection<string>();
            new Thread(() => Receive(reader, received)) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Reads the answers for Request. Reports come unasked, and their handlers run on this thread.
        /// </summary>
        private void Receive(StreamReader reader, BlockingCollection<string> received)
        {
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (!line.StartsWith("RPT\t"))
                    {
                        received.Add(line);
                        continue;
                    }
                    List<string> fields = new List<string>(line.Split('\t'));
                    Action<Report> handler;
                    if (reportHandlers.TryGetValue(fields[1], out handler))
                        handler(new Report(fields));
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            received.CompleteAdding();
        }

        /// <summary>
        /// Sends one request line and waits up to AnswerTimeout ms for its answer: "OK" and the fields,
        /// or "ERR" and the reason.
        /// </summary>
        internal List<string> Request(params string[] fields)
        {
            lock (requestLock)
            {
                string answer;
                try
                {
                    writer.WriteLine(string.Join("\t", fields));
                }
                catch (IOException e)
                {
                    throw new IedConnectionException(e.Message);
                }
                if (!answers.TryTake(out answer, AnswerTimeout))
                    throw new IedConnectionException(answers.IsAddingCompleted ? "The connection is closed" : "No answer in time");
                List<string> parts = new List<string>(answer.Split('\t'));
                if (parts[0] != "OK")
                    throw new IedConnectionException(parts[1]);
                parts.RemoveAt(0);
                return parts;
            }
        }

        /// <summary>
        /// The values of groups of fields from start on, one group a value: its type, size and text.
        /// </summary>
        internal static MmsValue Values(List<string> fields, int start, int groupSize)
        {
            List<MmsValue> values = new List<MmsValue>();
            for (int i = start; i < fields.Count; i += groupSize)
                values.Add(new MmsValue((MmsType)Enum.Parse(typeof(MmsType), fields[i]), fields[i + 2]));
            return new MmsValue(values);
        }

        /// <summary>
        /// getFileNames is ignored and the logical devices are always listed, whereas the library,
        /// given true, returns the server's file names instead.
        /// </summary>
        public List<string> GetServerDirectory(bool getFileNames)
        {
            return Request("LDS");
        }

        public List<string> GetLogicalDeviceDirectory(string logicalDeviceName)
        {
            return Request("LNS", logicalDeviceName);
        }

        /// <summary>
        /// acsiClass is ignored and the data objects are always listed, whereas the library lists
        /// the names of the asked class, such as data sets or report control blocks.
        /// </summary>
        public List<string> GetLogicalNodeDirectory(string logicalNodeReference, ACSIClass acsiClass)
        {
            return Request("DOS", logicalNodeReference);
        }

        public List<string> GetDataDirectoryFC(string dataReference)
        {
            return Request("DAS", dataReference);
        }

        public MmsVariableSpecification GetVariableSpecification(string objectReference, FunctionalConstraint fc)
        {
            List<string> fields = Request("READ", objectReference, fc.ToString());
            return new MmsVariableSpecification((MmsType)Enum.Parse(typeof(MmsType), fields[0]), int.Parse(fields[1]));
        }

        public MmsValue ReadValue(string objectReference, FunctionalConstraint fc)
        {
            return Values(Request("READ", objectReference, fc.ToString()), 0, 3).GetElement(0);
        }

        public void CreateDataSet(string dataSetReference, List<string> dataSetElements)
        {
            List<string> fields = new List<string> { "DSCREATE", dataSetReference };
            fields.AddRange(dataSetElements);
            Request(fields.ToArray());
        }

        public DataSet GetDataSetValues(string dataSetReference)
        {
            return new DataSet(Values(Request("DSREAD", dataSetReference), 0, 3));
        }

        public ReportControlBlock GetReportControlBlock(string rcbReference)
        {
            return new ReportControlBlock(this, rcbReference);
        }
    }

    public class DataSet
    {
        private readonly MmsValue values;

        internal DataSet(MmsValue values)
        {
            this.values = values;
        }

        public MmsValue GetValues()
        {
            return values;
        }
    }

    /// <summary>
    /// A report control block of the device. The Set methods change only this copy; SetRCBValues
    /// writes all of it in one request.
    /// </summary>
    public class ReportControlBlock
    {
        private readonly IedConnection connection;
        private readonly string reference;
        private string dataSetReference;
        private TriggerOptions trgOps;
        private uint intgPd;
        private bool rptEna;

        internal ReportControlBlock(IedConnection connection, string reference)
        {
            this.connection = connection;
            this.reference = reference;
        }

        public void GetRCBValues()
        {
            List<string> fields = connection.Request("RCBGET", reference);
            dataSetReference = fields[0];
            trgOps = (TriggerOptions)int.Parse(fields[1]);
            intgPd = uint.Parse(fields[2]);
            rptEna = bool.Parse(fields[3]);
        }

        public void SetRCBValues()
        {
            connection.Request("RCBSET", reference, dataSetReference, ((int)trgOps).ToString(), intgPd.ToString(), rptEna.ToString());
        }

        public void InstallReportHandler(ReportHandler handler, object parameter)
        {
            connection.reportHandlers[reference] = report => handler(report, parameter);
        }

        public void SetDataSetReference(string dataSetReference)
        {
            this.dataSetReference = dataSetReference;
        }

        public void SetTrgOps(TriggerOptions trgOps)
        {
            this.trgOps = trgOps;
        }

        public void SetIntgPd(uint intgPd)
        {
            this.intgPd = intgPd;
        }

        public void SetRptEna(bool rptEna)
        {
            this.rptEna = rptEna;
        }
    }

    /// <summary>
    /// A report: "RPT", the block, the time in ms since 1970 (UTC), then for each data set member
    /// its type, size, value and reason for inclusion.
    /// </summary>
    public class Report
    {
        private readonly ulong timestamp;
        private readonly MmsValue values;
        private readonly List<ReasonForInclusion> reasons = new List<ReasonForInclusion>();

        internal Report(List<string> fields)
        {
            timestamp = ulong.Parse(fields[2]);
            values = IedConnection.Values(fields, 3, 4);
            for (int i = 6; i < fields.Count; i += 4)
                reasons.Add((ReasonForInclusion)Enum.Parse(typeof(ReasonForInclusion), fields[i]));
        }

        public MmsValue GetDataSetValues()
        {
            return values;
        }

        public ReasonForInclusion GetReasonForInclusion(int index)
        {
            return reasons[index];
        }

        public bool HasTimestamp()
        {
            return timestamp != 0;
        }

        public ulong GetTimestamp()
        {
            return timestamp;
        }
    }
}
