using System;
using System.Web.Util;

namespace System.Runtime.CompilerServices
{
    /// <summary>The compiler's module-initializer marker, which net48 does not define.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace AddIn.Tests
{
    internal static class TestHostStart
    {
        /// <summary>
        /// The test host runs the tests with this assembly's .dll.config; under Mono, the first HttpUtility call looks
        /// its encoder up in the web configuration, which then reads the host's own configuration and the tests'
        /// appSettings (VelvirenKeyFolder, ContactUrl, GraphApiUrl) are gone. With the encoder set first, they stay.
        /// A program of its own (examples/WordHost) reads its own .exe.config either way.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Start()
        {
            HttpEncoder.Current = new HttpEncoder();
        }
    }
}
