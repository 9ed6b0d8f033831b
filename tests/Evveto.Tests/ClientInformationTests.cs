/*
 * Checks that reading any public property of GroupWiseClient fails: with LicenseException while no
 * licence is granted, and with ObjectDisposedException once the client is disposed, even twice.
 * Each property is read through reflection, which wraps a getter's exception in
 * TargetInvocationException, so the tests unwrap it before checking its type.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using Evveto.Formativ.Windows.Client.Information;
using Xunit;

namespace Evveto.Tests
{
    public class GroupWiseClientTests
    {
        public static readonly TheoryData<string> Properties = new TheoryData<string>
        {
            "IsInstalled", "InstallationFolder", "VersionInformation", "VersionInformationAPLT",
            "VersionDate", "IsRunning", "MainHandle", "InterfaceLanguage",
        };

        private static Exception Read(GroupWiseClient client, string property)
        {
            PropertyInfo info = typeof(GroupWiseClient).GetProperty(property);
            // Unwraps the getter's exception; the test fails if the getter returns instead of
            // throwing.
            return Assert.Throws<TargetInvocationException>(() => info.GetValue(client)).InnerException;
        }

        [Theory]
        [MemberData(nameof(Properties))]
        public void EveryPropertyRefusesWithoutALicence(string property)
        {
            using (GroupWiseClient client = new GroupWiseClient())
            {
                Assert.IsType<LicenseException>(Read(client, property));
            }
        }

        [Theory]
        [MemberData(nameof(Properties))]
        public void DisposedClientThrowsObjectDisposedEvenWhenDisposedTwice(string property)
        {
            GroupWiseClient client = new GroupWiseClient();
            client.Dispose();
            // A second Dispose must not throw.
            client.Dispose();

            Assert.IsType<ObjectDisposedException>(Read(client, property));
        }
    }
}
