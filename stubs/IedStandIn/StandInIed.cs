// Stand-in for the IEC 61850 device (IED) that Form1 talks to, not a real IED: it serves the model
// of a plain text file (see model.txt) on 127.0.0.1 to the client library replacement of
// stubs/IEC61850, in that replacement's own line-based text exchange. See README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace IedStandIn
{
    public class StandInIed
    {
        private class Attribute
        {
            public string Reference, Fc, Type, Value;
            public int Size;
        }

        private class ReportBlock
        {
            public string Reference, DataSet = "";
            public int TrgOps;
            public uint IntgPd;
            public bool RptEna;
            public Link Owner;
            public Timer Timer;
        }

        private class Link
        {
            public TcpClient Client;
            public StreamWriter Writer;

            public void Send(string line)
            {
                lock (this)
                {
                    try
                    {
                        Writer.WriteLine(line);
                    }
                    catch (IOException)
                    {
                    }
                    catch (ObjectDisposedException)
                    {
                    }
                }
            }
        }

        // The trigger options as the client library numbers them.
        private const int DataChanged = 1, Integrity = 2;

        // The model's types are IEC 61850 basic types: BOOLEAN, INT32, INT32U, FLOAT32, VisString255...
        private static readonly Dictionary<string, string> MmsTypes = new Dictionary<string, string>
        {
            { "BOOLEAN", "MMS_BOOLEAN" }, { "INT", "MMS_INTEGER" }, { "INTU", "MMS_UNSIGNED" }, { "FLOAT", "MMS_FLOAT" }, { "VisString", "MMS_VISIBLE_STRING" }
        };

        private readonly List<Attribute> attributes = new List<Attribute>();
        private readonly Dictionary<string, List<Attribute>> dataSets = new Dictionary<string, List<Attribute>>();
        private readonly Dictionary<string, ReportBlock> blocks = new Dictionary<string, ReportBlock>();
        private readonly List<Link> links = new List<Link>();
        private readonly object modelLock = new object();
        private TcpListener listener;

        /// <summary>
        /// Loads a model: "reference FC type value" a line, "RCB reference" for a report control
        /// block, "#" for a comment.
        /// </summary>
        public StandInIed(string modelFile)
        {
            foreach (string line in File.ReadAllLines(modelFile))
            {
                string[] f = line.Trim().Split(new[] { ' ', '\t' }, 4, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length == 0 || f[0].StartsWith("#"))
                    continue;
                if (f[0] == "RCB")
                {
                    blocks[f[1]] = new ReportBlock { Reference = f[1] };
                    continue;
                }
                Match type = Regex.Match(f[2], @"^([A-Za-z]+?)(\d*)(U?)$");
                Attribute a = new Attribute { Reference = f[0], Fc = f[1], Type = MmsTypes[type.Groups[1].Value + type.Groups[3].Value] };
                a.Size = type.Groups[2].Value == "" ? 1 : int.Parse(type.Groups[2].Value);
                a.Value = Canonical(a.Type, f.Length > 3 ? f[3].Trim() : "");
                attributes.Add(a);
            }
        }

        public static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("Usage: IedStandIn.exe MODEL_FILE [PORT]");
                return;
            }
            StandInIed ied = new StandInIed(args[0]);
            ied.Start(args.Length > 1 ? int.Parse(args[1]) : 102);
            Console.WriteLine("Serving " + args[0] + " on 127.0.0.1. Type \"<reference> <FC> <value>\" to change a value.");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] f = line.Trim().Split(new[] { ' ' }, 3);
                try
                {
                    ied.SetValue(f[0], f[1], f.Length > 2 ? f[2] : "");
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }
            // Without an input the stand-in goes on serving.
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = listener.AcceptTcpClient();
                        Link link = new Link { Client = client, Writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\n" } };
                        lock (modelLock)
                            links.Add(link);
                        new Thread(() => Serve(link)) { IsBackground = true }.Start();
                    }
                }
                catch (SocketException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Stops listening and closes every connection.
        /// </summary>
        public void Stop()
        {
            listener.Stop();
            lock (modelLock)
            {
                foreach (Link link in links)
                    link.Client.Close();
                foreach (ReportBlock b in blocks.Values)
                    Disable(b);
            }
        }

        /// <summary>
        /// Changes a value, as a process would, and sends data-change reports for it.
        /// </summary>
        public void SetValue(string reference, string fc, string value)
        {
            lock (modelLock)
            {
                Attribute a = Find(reference, fc);
                string text = Canonical(a.Type, value);
                if (text == a.Value)
                    return;
                a.Value = text;
                foreach (ReportBlock b in blocks.Values)
                    if (b.RptEna && (b.TrgOps & DataChanged) != 0 && BlockDataSet(b.DataSet).Contains(a))
                        SendReport(b, a);
            }
        }

        private void Serve(Link link)
        {
            try
            {
                StreamReader reader = new StreamReader(link.Client.GetStream());
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string answer;
                    try
                    {
                        lock (modelLock)
                            answer = "OK" + Answer(link, line.Split('\t'));
                    }
                    catch (Exception e)
                    {
                        answer = "ERR\t" + e.Message;
                    }
                    link.Send(answer);
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            lock (modelLock)
            {
                links.Remove(link);
                foreach (ReportBlock b in blocks.Values)
                    if (b.Owner == link)
                        Disable(b);
            }
        }

        /// <summary>
        /// The answer's fields, each after a tab, to one request of the client library.
        /// </summary>
        private string Answer(Link link, string[] f)
        {
            switch (f[0])
            {
                case "LDS":
                    return Children("", false);
                case "LNS":
                    return Children(f[1] + "/", false);
                case "DOS":
                    return Children(f[1] + ".", false);
                case "DAS":
                    return Children(f[1] + ".", true);
                case "READ":
                    return Wire(Find(f[1], f[2]));
                case "DSCREATE":
                    CreateDataSet(f);
                    return "";
                case "DSREAD":
                    StringBuilder values = new StringBuilder();
                    foreach (Attribute a in DataSet(f[1]))
                        values.Append(Wire(a));
                    return values.ToString();
                case "RCBGET":
                    ReportBlock b = Block(f[1]);
                    return "\t" + b.DataSet + "\t" + b.TrgOps + "\t" + b.IntgPd + "\t" + b.RptEna;
                case "RCBSET":
                    SetBlock(link, f);
                    return "";
            }
            throw new ArgumentException("Unknown request " + f[0]);
        }

        /// <summary>
        /// The names one level below a prefix, in model order; with FC, the attributes' "name[FC]".
        /// </summary>
        private string Children(string prefix, bool withFc)
        {
            List<string> names = new List<string>();
            foreach (Attribute a in attributes)
            {
                if (!a.Reference.StartsWith(prefix))
                    continue;
                string rest = a.Reference.Substring(prefix.Length);
                string name = withFc ? rest + "[" + a.Fc + "]" : rest.Split('/', '.')[0];
                if (!names.Contains(name))
                    names.Add(name);
            }
            if (names.Count == 0)
                throw new ArgumentException("No such object: " + prefix);
            return "\t" + string.Join("\t", names);
        }

        private void CreateDataSet(string[] f)
        {
            int dot = f[1].IndexOf('.');
            if (dot < 0 || dot == f[1].Length - 1)
                throw new ArgumentException("The data set has no name");
            string logicalNode = f[1].Substring(0, dot + 1);
            if (!attributes.Exists(a => a.Reference.StartsWith(logicalNode)))
                throw new ArgumentException("No such logical node: " + logicalNode);
            if (dataSets.ContainsKey(f[1]))
                throw new ArgumentException("The data set exists: " + f[1]);
            List<Attribute> members = new List<Attribute>();
            for (int i = 2; i < f.Length; i++)
            {
                int bracket = f[i].IndexOf('[');
                if (bracket < 0)
                    throw new ArgumentException("No FC in member " + f[i]);
                members.Add(Find(f[i].Substring(0, bracket), f[i].Substring(bracket + 1).TrimEnd(']')));
            }
            dataSets[f[1]] = members;
        }

        private void SetBlock(Link link, string[] f)
        {
            ReportBlock b = Block(f[1]);
            bool enable = bool.Parse(f[5]);
            if (enable)
                BlockDataSet(f[2]);
            Disable(b);
            b.DataSet = f[2];
            b.TrgOps = int.Parse(f[3]);
            b.IntgPd = uint.Parse(f[4]);
            b.RptEna = enable;
            b.Owner = link;
            if (enable && (b.TrgOps & Integrity) != 0 && b.IntgPd > 0)
                b.Timer = new Timer(state =>
                {
                    lock (modelLock)
                        if (b.RptEna)
                            SendReport(b, null);
                }, null, b.IntgPd, b.IntgPd);
        }

        private static void Disable(ReportBlock b)
        {
            b.RptEna = false;
            if (b.Timer != null)
                b.Timer.Dispose();
            b.Timer = null;
        }

        /// <summary>
        /// Sends all members of the block's data set: with the changed one, only it is included,
        /// else all are, for integrity.
        /// </summary>
        private void SendReport(ReportBlock b, Attribute changed)
        {
            StringBuilder line = new StringBuilder("RPT\t" + b.Reference + "\t" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
            // A real data-change report carries only the included members' values, marked in an
            // inclusion bitstring; this line carries every member, with NOT_INCLUDED for the
            // others.
            foreach (Attribute a in BlockDataSet(b.DataSet))
                line.Append(Wire(a) + "\t" + (changed == null ? "INTEGRITY" : a == changed ? "DATA_CHANGE" : "NOT_INCLUDED"));
            b.Owner.Send(line.ToString());
        }

        private Attribute Find(string reference, string fc)
        {
            Attribute found = attributes.Find(a => a.Reference == reference && a.Fc == fc);
            if (found == null)
                throw new ArgumentException("No such data attribute: " + reference + "[" + fc + "]");
            return found;
        }

        private List<Attribute> DataSet(string name)
        {
            if (!dataSets.ContainsKey(name))
                throw new ArgumentException("No such data set: " + name);
            return dataSets[name];
        }

        /// <summary>
        /// The data set that a block names in the '$' form: "LD/LN$name" is "LD/LN.name".
        /// </summary>
        private List<Attribute> BlockDataSet(string dataSetReference)
        {
            return DataSet(dataSetReference.Replace('$', '.'));
        }

        private ReportBlock Block(string reference)
        {
            if (!blocks.ContainsKey(reference))
                throw new ArgumentException("No such report control block: " + reference);
            return blocks[reference];
        }

        private static string Wire(Attribute a)
        {
            return "\t" + a.Type + "\t" + a.Size + "\t" + a.Value;
        }

        private static string Canonical(string mmsType, string text)
        {
            CultureInfo invariant = CultureInfo.InvariantCulture;
            switch (mmsType)
            {
                case "MMS_BOOLEAN":
                    return bool.Parse(text) ? "true" : "false";
                case "MMS_INTEGER":
                    return long.Parse(text, invariant).ToString(invariant);
                case "MMS_UNSIGNED":
                    return ulong.Parse(text, invariant).ToString(invariant);
                case "MMS_FLOAT":
                    return double.Parse(text, invariant).ToString(invariant);
            }
            return text;
        }
    }
}
