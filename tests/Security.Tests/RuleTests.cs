/*
 * Pins down the small rules the jobs rest on: the key number, reading certificates from key
 * containers, signing a request, reading DataTable replies, phone and email checks, and counting a
 * period in months. KeyWith builds a key directory of self-signed certificates with openssl and
 * points UKEY_DIR at it, so CertList reads exactly the subjects a test names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using ValnoNo;
using ValnoNo.Helper;
using Xunit;

namespace Security.Tests
{
    /// <summary>The rules the jobs rest on.</summary>
    [Collection("stand-ins")]
    public class RuleTests
    {
        readonly StandIns s;
        public RuleTests(StandIns s) { this.s = s; }

        [Fact]
        public void KeyNumberIsTheInsertedKeysSerialOrEmpty()
        {
            // With no key directory, the key number is empty, not an error.
            Environment.SetEnvironmentVariable("UKEY_DIR", "/nonexistent");
            Assert.Equal("", OneCertHelper.GetKeyNo());
            s.InsertKey("keyno=HSKEYNO0001");
            Assert.Equal("HSKEYNO0001", OneCertHelper.GetKeyNo());
        }

        /// <summary>A key whose containers hold self-signed certificates with these subjects (openssl -subj form).</summary>
        static string KeyWith(params string[] subjects)
        {
            string dir = Path.Combine(Path.GetTempPath(), "ukey-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The csp file names the key's provider and the sn file its serial; each subject gets
            // its own container c0, c1 and so on.
            File.WriteAllText(Path.Combine(dir, "csp"), "HSIC SKF CSP For HD Provider\n");
            File.WriteAllText(Path.Combine(dir, "sn"), "HSRULES\n");
            File.WriteAllText(Path.Combine(dir, "oid.cnf"), "oid_section=oids\n[oids]\naliasedEntryName=2.5.4.1\n[req]\ndistinguished_name=dn\n[dn]\n");
            for (int i = 0; i < subjects.Length; i++)
            {
                string c = Path.Combine(dir, "c" + i);
                Directory.CreateDirectory(c);
                // The certificates use RSA 1024, last 30 days, are written as DER, and keep
                // non-ASCII subjects through -utf8.
                var p = Process.Start(new ProcessStartInfo("openssl", "req -config oid.cnf -x509 -newkey rsa:1024 -nodes -days 30 -utf8 -keyout c" + i + "/sign.key -outform DER -out c" + i + "/sign.der -subj \"" + subjects[i] + "\"")
                { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardError = true });
                // Reading stderr to its end before WaitForExit keeps a full pipe from blocking
                // openssl.
                p.StandardError.ReadToEnd();
                p.WaitForExit();
                File.WriteAllText(Path.Combine(c, "sign.cer"), Convert.ToBase64String(File.ReadAllBytes(Path.Combine(c, "sign.der"))));
            }
            Environment.SetEnvironmentVariable("UKEY_DIR", dir);
            return dir;
        }

        [Fact]
        public void CertListReadsCfcaAndOtherSubjectsSkipsOtherIssuersAndFailsWithoutCn()
        {
            KeyWith("/O=CFCA TEST CA/CN=041@N91320000000000001X@测试公司@1",
                "/O=JSCA/OU=userCert2/aliasedEntryName=320102199001011234/CN=李四",
                "/O=Other CA/CN=041@N91320000000000002X@别家公司@1");
            var list = new List<CertificateModel>();
            string rows = StandIns.CertList(list);
            Assert.Equal(2, list.Count);
            // The first subject's CN fields are split on '@'. The N before the id number gives
            // Zjlx "n", and CusType is 1.
            Assert.Equal(new object[] { "CFCA", "测试公司", "91320000000000001X", 1, "n" }, new object[] { list[0].CaName, list[0].CusName, list[0].Zjhm, list[0].CusType, list[0].Zjlx });
            // The second subject takes its id number from aliasedEntryName, with CusType 2 and
            // Zjlx "0".
            Assert.Equal(new object[] { "JSCA", "320102199001011234", 2, "0" }, new object[] { list[1].CaName, list[1].Zjhm, list[1].CusType, list[1].Zjlx });
            Assert.StartsWith("李四", list[1].CusName);
            Assert.Contains("<td>测试公司</td>", rows);
            // The subject with another issuer is skipped, and its container c2 is left out of
            // ContainerNames.
            Assert.Equal("c0,c1", Program.ContainerNames);

            KeyWith("/O=CFCA TEST CA/CN=041@N91320000000000001X@测试公司@1", "/O=GXCA/OU=entCert2");
            // A subject without a CN makes the whole list come back empty.
            Assert.Equal("", StandIns.CertList(list));
            Assert.Equal("c0,c1", Program.ContainerNames);
        }

        [Fact]
        public void SignSortsTheFieldsOrdinallyAfterTheSecretAndSignsOnce()
        {
            var d = new Dictionary<string, string> { { "b", "2" }, { "a", "1" }, { "B", "3" } };
            CryptHelper.GetSign("secret", ref d);
            // An ordinal sort puts "B" before "a" and "b", so the hashed text is the secret, then
            // B3, a1, b2.
            Assert.Equal(CryptHelper.SHA1("secretB3a1b2"), d["datasign"]);
            // The first call added datasign to the dictionary, so a second call on it throws.
            Assert.Throws<ArgumentException>(() => CryptHelper.GetSign("secret", ref d));
        }

        [Fact]
        public void DataTableRequestReadsCode2000BodiesAndOtherwiseTheMessage()
        {
            string msg = "";
            var dt = ReqHelper.GetDataTableRequest(Program.baseCUrl + "App/GetBaseListXc", "datatype=证书有效期", ref msg);
            Assert.Equal("", msg);
            Assert.Equal(new[] { "DATACODE", "DATANAME" }, new[] { dt.Columns[0].ColumnName, dt.Columns[1].ColumnName });
            // A code 2000 reply becomes a DATACODE/DATANAME table; here the rows are periods 12,
            // 24 and 36.
            Assert.Equal(new object[] { "12", "24", "36" }, new[] { dt.Rows[0][0], dt.Rows[1][0], dt.Rows[2][0] });

            dt = ReqHelper.GetDataTableRequest(Program.baseCUrl + "App/GetBaseListXc", "datatype=没有", ref msg);
            Assert.Equal(0, dt.Rows.Count);
            // An unknown data type gives an empty table, and its message names the type.
            Assert.Contains("没有", msg);

            msg = "unchanged";
            dt = ReqHelper.GetDataTableRequest(Program.baseCUrl + "App/NoSuchService", "", ref msg);
            Assert.Equal(0, dt.Rows.Count);
            // A service that does not exist gives an empty table and leaves msg untouched.
            Assert.Equal("unchanged", msg);
        }

        [Fact]
        public void PhoneAndEmailChecks()
        {
            // Landline numbers may carry an area code; a short number or a letter fails.
            Assert.True(YzHelper.IsTelephone("025-83681234") && YzHelper.IsTelephone("83681234"));
            Assert.False(YzHelper.IsTelephone("12345") || YzHelper.IsTelephone("025-8368123x"));
            Assert.True(YzHelper.IsHandset("13812345678"));
            // A mobile number must have 11 digits and a valid prefix.
            Assert.False(YzHelper.IsHandset("12812345678") || YzHelper.IsHandset("1381234567"));
            Assert.True(YzHelper.IsEmail("li.si@example.com"));
            Assert.False(YzHelper.IsEmail("li.si@example") || YzHelper.IsEmail("@example.com"));
        }

        [Fact]
        public void PeriodCountsMonthsOnlyAndNeedsFourteenDigits()
        {
            // Only year and month count: 2026×12+2 − (2025×12+11) = 3, whatever the day or time.
            Assert.Equal(3, Expand.GetPeriod("20251130235959", "20260201000000"));
            // 2028×12+1 − (2025×12+1) = 36; the day, 31 against 1, does not add a month.
            Assert.Equal(36, Expand.GetPeriod("20250101000000", "20280131000000"));
            // A date that is not 14 digits throws FormatException.
            Assert.Throws<FormatException>(() => Expand.GetPeriod("2025-01-01", "20280131000000"));
        }
    }
}
