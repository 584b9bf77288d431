using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace Gallero.Tests
{
    /// <summary>
    /// A test that drives the program through the launcher. When it fails and one of its launcher
    /// runs ended before its last result (Mono's X11 driver now and then crashes or hangs with the
    /// alert windows' message loops beside the main one), the whole test runs once more, in a new
    /// instance and so against a new server: running only the launcher again would repeat what the
    /// first run did on a server that kept it.
    /// </summary>
    [XunitTestCaseDiscoverer("Gallero.Tests.LauncherFactDiscoverer", "Gallero.Tests")]
    public class LauncherFactAttribute : FactAttribute
    {
    }

    public class LauncherFactDiscoverer : IXunitTestCaseDiscoverer
    {
        private readonly IMessageSink PRI_oSink;

        public LauncherFactDiscoverer(IMessageSink oSink)
        {
            PRI_oSink = oSink;
        }

        public IEnumerable<IXunitTestCase> Discover(ITestFrameworkDiscoveryOptions oOptions, ITestMethod oMethod, IAttributeInfo oFact)
        {
            yield return new LauncherTestCase(PRI_oSink, oOptions.MethodDisplayOrDefault(), oOptions.MethodDisplayOptionsOrDefault(), oMethod);
        }
    }

    public class LauncherTestCase : XunitTestCase
    {
        [Obsolete("Called by the de-serializer", true)]
        public LauncherTestCase()
        {
        }

        public LauncherTestCase(IMessageSink oSink, TestMethodDisplay eDisplay, TestMethodDisplayOptions eOptions, ITestMethod oMethod)
            : base(oSink, eDisplay, eOptions, oMethod)
        {
        }

        public override async Task<RunSummary> RunAsync(IMessageSink oSink, IMessageBus oBus, object[] oArgs, ExceptionAggregator oAggregator, CancellationTokenSource oCancel)
        {
            StartTests.PUB_bEnded = true;
            HeldMessages oHeld = new HeldMessages();
            RunSummary oSummary = await base.RunAsync(oSink, oHeld, oArgs, new ExceptionAggregator(oAggregator), oCancel);
            if (oSummary.Failed == 0 || StartTests.PUB_bEnded)
            {
                oHeld.Messages.ForEach(m => oBus.QueueMessage(m));
                return oSummary;
            }
            return await base.RunAsync(oSink, oBus, oArgs, oAggregator, oCancel);
        }

        /// <summary>
        /// Keeps the first run's messages until it is known whether they count.
        /// </summary>
        private class HeldMessages : IMessageBus
        {
            public readonly List<IMessageSinkMessage> Messages = new List<IMessageSinkMessage>();

            public bool QueueMessage(IMessageSinkMessage oMessage)
            {
                Messages.Add(oMessage);
                return true;
            }

            public void Dispose()
            {
            }
        }
    }
}
