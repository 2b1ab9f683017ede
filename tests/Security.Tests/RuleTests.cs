using System;
using System.Collections.Generic;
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
            Environment.SetEnvironmentVariable("UKEY_DIR", "/nonexistent");
            Assert.Equal("", OneCertHelper.GetKeyNo());
            s.InsertKey("keyno=HSKEYNO0001");
            Assert.Equal("HSKEYNO0001", OneCertHelper.GetKeyNo());
        }
    }
}
