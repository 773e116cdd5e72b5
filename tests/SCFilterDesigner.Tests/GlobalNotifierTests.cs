/*
 * Checks GlobalNotifier's static message hub: a handler signed in with a flag array receives only
 * the message types flagged in it, State holds the type being delivered during the call and is
 * None afterwards, and Invoke rejects a null sender or the None type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xunit;

namespace SCFilterDesigner.Tests
{
    public class GlobalNotifierTests
    {
        [Fact]
        public void SignInDeliversOnlyTheFlaggedMessageTypes()
        {
            object sender = new object();
            List<GlobalNotifier.MsgTypes> received = new List<GlobalNotifier.MsgTypes>();
            bool[] flags = GlobalNotifier.GetValidFilterList(false);
            flags[(int)GlobalNotifier.MsgTypes.SCFilterChanged] = true;
            // The handler reacts only to this test's sender, because other handlers may be signed
            // in to the static hub as well.
            GlobalNotifier.SignIn((s, args) => { if (s == sender) received.Add(GlobalNotifier.State); }, flags);

            GlobalNotifier.Invoke(sender, new Collection<FilterStage>(), GlobalNotifier.MsgTypes.AnalogFilterChanged);
            GlobalNotifier.Invoke(sender, new Collection<SCBlock>(), GlobalNotifier.MsgTypes.SCFilterChanged);

            Assert.Equal(GlobalNotifier.MsgTypes.SCFilterChanged, Assert.Single(received));
            Assert.Equal(GlobalNotifier.MsgTypes.None, GlobalNotifier.State);
        }

        [Fact]
        public void InvokeRefusesANullSenderAndTheNoneType()
        {
            Assert.Throws<ArgumentNullException>(() => GlobalNotifier.Invoke(null, new Collection<SCBlock>(), GlobalNotifier.MsgTypes.SCFilterChanged));
            Assert.Throws<ArgumentException>(() => GlobalNotifier.Invoke(this, null, GlobalNotifier.MsgTypes.None));
        }
    }
}
