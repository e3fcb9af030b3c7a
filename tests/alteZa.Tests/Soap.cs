/*
 * Builds SOAP 1.1 envelopes from alternating name/value arguments, posts them through one shared
 * HttpClient to a local server, and pulls the method's result text out of the reply with a regular
 * expression. Pbx sends calls to one service without a header, while Call with Header adds a
 * login. Scalar, Count and Events query the local PostgreSQL database with positional parameters
 * so tests can check what a call stored.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Npgsql;

namespace alteZa.Tests
{
    /// <summary>
    /// SOAP 1.1 calls to the services that start.sh serves, and look-ups in their database.
    /// </summary>
    public static class Soap
    {
        public const string PbxPath = "innPBXWebService/innPBXWebService_.asmx";
        public const string PbxNs = "http://localhost/alteZa/innPBXWebService/";
        public const string CrsPath = "innCRSWebService/CRSWebservice.asmx";
        public const string CrsNs = "http://www.hotelservices.example/alteZa/innCrsWebService/";

        static readonly HttpClient Http = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:8080/") };
        static readonly Random Rng = new Random();

        /// <summary>
        /// Random is not thread-safe, so parallel tests share it under a lock; IDs fall between
        /// 1000000 and int.MaxValue - 1.
        /// </summary>
        public static int NewTranID() { lock (Rng) return Rng.Next(1000000, int.MaxValue); }

        public static string Header(string login, string pwd) =>
            $"<userAuthentication xmlns=\"{PbxNs}\"><clientCode>HOTEL1</clientCode><loginID>{login}</loginID><Pwd>{pwd}</Pwd></userAuthentication>";

        /// <summary>Calls method with name/value pairs; gives its result's text, or the whole answer when it has none.</summary>
        public static async Task<string> Call(string path, string ns, string method, string header, params object[] args)
        {
            StringBuilder body = new StringBuilder();
            // Arguments must alternate name and value: an odd count throws on args[i + 1], and
            // names go into the XML unescaped.
            for (int i = 0; i < args.Length; i += 2)
                body.Append($"<{args[i]}>{Text(args[i + 1])}</{args[i]}>");
            string envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\">" +
                (header == null ? "" : $"<soap:Header>{header}</soap:Header>") +
                $"<soap:Body><{method} xmlns=\"{ns}\">{body}</{method}></soap:Body></soap:Envelope>";
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, path) { Content = new StringContent(envelope, Encoding.UTF8, "text/xml") };
            // The action is the quoted namespace joined to the method name, for example PbxNs
            // followed by the method.
            request.Headers.Add("SOAPAction", $"\"{ns}{method}\"");
            string answer = await (await Http.SendAsync(request)).Content.ReadAsStringAsync();
            // The match is lazy and without Singleline, so a result spanning lines, or an empty
            // self-closing result, yields the whole answer; the text is returned still
            // XML-escaped.
            Match m = Regex.Match(answer, $"<{method}Result>(.*?)</{method}Result>");
            return m.Success ? m.Groups[1].Value : answer;
        }

        public static Task<string> Pbx(string method, params object[] args) => Call(PbxPath, PbxNs, method, null, args);

        static string Text(object value)
        {
            if (value is DataSet ds)
            {
                StringWriter w = new StringWriter();
                ds.WriteXmlSchema(w);
                // The schema goes first and the DiffGram after it, so the receiving side can
                // rebuild the DataSet's tables and rows.
                ds.WriteXml(w, XmlWriteMode.DiffGram);
                // The rows are in no namespace, not in the method's.
                return Regex.Replace(w.ToString(), @"<\?xml[^>]*\?>", "").Replace("<diffgr:diffgram ", "<diffgr:diffgram xmlns=\"\" ");
            }
            // Convert.ToString would give "True", but XML booleans are lower case.
            if (value is bool b) return b ? "true" : "false";
            // Invariant culture keeps numbers and dates independent of the machine's locale, e.g.
            // 1.5 never becomes 1,5.
            return SecurityElement.Escape(Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        public static object Scalar(string sql, params object[] values)
        {
            using NpgsqlConnection conn = new NpgsqlConnection("Host=127.0.0.1;Database=caldevo;Username=caldevo;Password=caldevo");
            // Each query opens and disposes its own connection.
            conn.Open();
            using NpgsqlCommand cmd = new NpgsqlCommand(sql, conn);
            // Parameters have no names, so they bind to $1, $2 and so on in the order given.
            foreach (object v in values) cmd.Parameters.Add(new NpgsqlParameter { Value = v });
            return cmd.ExecuteScalar();
        }

        /// <summary>
        /// count(*) returns bigint, which Convert.ToInt64 turns into a long.
        /// </summary>
        public static long Count(string sql, params object[] values) => Convert.ToInt64(Scalar(sql, values));

        public static long Events(int tranID, string eventName) =>
            Count("SELECT count(*) FROM pbx_event WHERE tranid = $1 AND eventname = $2", tranID, eventName);
    }
}
