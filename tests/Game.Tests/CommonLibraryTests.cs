/*
 * Exercises the shared library on its own, with no scene: the channel-based action scheduler, the
 * stack of client states, the key=value protocol parser, the tab-separated table loader, the
 * compression and hashing helpers, the HTTP client against a local listener, the pooled IO
 * buffers, packet type stamping and dispatch, and the grouped big-number money type. Each test
 * builds its own objects. ConfigParserManager.Files and PackTool's receive table are static,
 * though, so those tests clear them so that no entries carry over into other tests.
 */
using System.Net;
using System.Text;
using Common;
using Common.Base.Global;
using Xunit;

public class ActionManagerTests
{
    [Fact]
    public void ImmediateLoopAndPersistActionsRunOnTheirChannels()
    {
        var manager = new ActionManager();
        var log = new List<string>();
        manager.DoImmediateAction(1, c => log.Add("first " + c), "a", 0.5f);
        manager.DoImmediateAction(1, c => log.Add("second " + c), "b", 0f);
        // DoLoopAction takes no channel and returns a free one. That channel is zero or below,
        // away from the positive channels callers choose themselves.
        int loopChannel = manager.DoLoopAction((c, n) => { log.Add("loop " + n); return false; }, null, 0f, 2, 1f);
        manager.DoPersistAction(3, (c, t) => { log.Add("persist " + t); return false; }, null, 0f, 1f);

        // Channel 1 is a queue: "second b" has no delay, but it runs only in the update after
        // "first a" has run, not alongside it.
        manager.Update(0.5f);
        Assert.Equal(new[] { "first a", "loop 0", "persist 0" }, log);
        // Over the three updates the loop runs twice at its 1-second interval (indexes 0 then 1).
        // The persist action gets elapsed times 0, 0.5 and 1 and stops once it reaches its
        // 1-second duration.
        manager.Update(0.5f);
        manager.Update(0.5f);
        Assert.Equal(new[] { "first a", "loop 0", "persist 0", "second b", "loop 1", "persist 0.5", "persist 1" }, log);
        Assert.True(loopChannel <= 0);
        // Both loop runs are finished, so the loop's channel holds nothing, and ClearChannel
        // reports false, as it does for a channel never used.
        Assert.False(manager.ClearChannel(loopChannel));
    }

    [Fact]
    public void ClearChannelDropsQueuedActionsAndFreeChannelsAvoidUsedOnes()
    {
        var manager = new ActionManager();
        int runs = 0;
        manager.DoImmediateAction(7, c => runs++, null, 1f);
        Assert.True(manager.ClearChannel(7));
        manager.Update(2f);
        Assert.Equal(0, runs);
        Assert.False(manager.ClearChannel(8));
        Assert.True(manager.GetFreeChannel() <= 0);

        // Clearing from inside a running action also drops work that is due at the same moment.
        // Channel 9's second action and channel 11's action never run, even across two updates.
        manager.DoImmediateAction(9, c => manager.ClearChannel(9), null, 0f);
        manager.DoImmediateAction(9, c => runs++, null, 0f);
        manager.DoImmediateAction(10, c => manager.ClearAll(), null, 0f);
        manager.DoImmediateAction(11, c => runs++, null, 0f);
        manager.Update(0f);
        manager.Update(0f);
        Assert.Equal(0, runs);
    }
}

public class StateMachineTests
{
    class TestState : ClientState
    {
        /// <summary>
        /// Shared by every instance and both tests, so each test clears it first.
        /// </summary>
        public static List<string> Log = new List<string>();
        public bool TakesEvents, TakesGui;
        public TestState(string name, float time = 10f) { Name = name; StateTime = time; }
        /// <summary>
        /// Builds a copy with the same name, time and flags, so a state built from this one behaves
        /// like it.
        /// </summary>
        public override State CreateInstance() { return new TestState(Name, StateTime) { TakesEvents = TakesEvents, TakesGui = TakesGui }; }
        protected override void OnEnter() { Log.Add("enter " + Name); }
        protected override void OnExit() { Log.Add("exit " + Name); }
        protected override void OnTimeOut() { Log.Add("timeout " + Name); }
        public override void OnUpdate(float t) { Log.Add("update " + Name); }
        public override void CoverBy(State s) { Log.Add(Name + " covered by " + s.Name); }
        public override void ExposeBy(State s) { Log.Add(Name + " exposed by " + s.Name); }
        public override bool OnEvent(State sender, int id, object c) { Log.Add(Name + " event " + id); return TakesEvents; }
        public override bool OnGUI() { Log.Add(Name + " gui"); return TakesGui; }
    }

    [Fact]
    public void PushPopCoverExposeAndTimeOut()
    {
        TestState.Log.Clear();
        var machine = new StateMachine<TestState>();
        machine.RegisterState(new TestState("menu"));
        machine.RegisterState(new TestState("fight", 1f));
        machine.Push("menu");
        machine.Push("fight");
        machine.Push("unknown");
        machine.Update(0.5f);
        // By now fight's 1 s has run out: the second update logs a timeout for it instead of an
        // update. SwitchTo then pops fight, which exposes menu and exits fight, and pushes a new
        // menu on top, which covers the old one. The earlier push of the unregistered name logs
        // nothing.
        machine.Update(0.6f);
        machine.Peek().SwitchTo("menu");
        Assert.Equal(new[] {
            "enter menu", "menu covered by fight", "enter fight",
            "update menu", "update fight", "update menu", "timeout fight",
            "menu exposed by fight", "exit fight", "menu covered by menu", "enter menu" }, TestState.Log);
        // A second state under an already registered name is rejected.
        Assert.Throws<ArgumentException>(() => machine.RegisterState(new TestState("menu")));
    }

    [Fact]
    public void EventsAndGuiStopAtTheFirstStateThatTakesThem()
    {
        TestState.Log.Clear();
        var machine = new ClientStateMachine();
        machine.RegisterState(new TestState("a") { TakesEvents = true, TakesGui = true });
        machine.RegisterState(new TestState("b"));
        machine.RegisterState(new TestState("c"));
        machine.Push("a"); machine.Push("b"); machine.Push("c");
        TestState.Log.Clear();
        machine.Peek().PostEvent(5, null);
        machine.OnGUI();
        // Only a is logged, so both the event and the GUI call are offered from the bottom of the
        // stack upward and stop at a, the first to return true. b and c never see them.
        Assert.Equal(new[] { "a event 5", "a gui" }, TestState.Log);
    }
}

public class IncomingDataParserTests
{
    [Fact]
    public void DecodesNamesValuesAndCommand()
    {
        var parser = new IncomingDataParser();
        // The line without a separator is skipped. The rest split at the first '=' into a name and
        // a value.
        Assert.True(parser.DecodeProtocolText("Command=Login\r\nName=Bob\r\nlevel=12\r\nskip\r\nlevel=13\r\nrate=1.5"));
        Assert.Equal("Login", parser.Command);
        string name = null; int level = 0; float rate = 0; short missing = 3;
        // Name lookup ignores case, so NAME finds Name.
        Assert.True(parser.GetValue("NAME", ref name));
        Assert.True(parser.GetValue("level", ref level));
        Assert.True(parser.GetValue("rate", ref rate));
        // A missing name returns false and leaves the ref value as it was (3).
        Assert.False(parser.GetValue("none", ref missing));
        Assert.Equal("Bob", name);
        Assert.Equal(12, level);
        Assert.Equal(1.5f, rate);
        Assert.Equal((short)3, missing);
        // Both values of the repeated name are kept in order. The single-value GetValue above gave
        // the first, 12.
        Assert.Equal(new[] { "12", "13" }, parser.GetValue("Level"));
        // Bob cannot be read as an int, so the lookup fails even though the name exists.
        Assert.False(parser.GetValue("name", ref level));
    }

    [Fact]
    public void RejectsTextWithoutLinesOrWithTwoSeparators()
    {
        var parser = new IncomingDataParser();
        Assert.False(parser.DecodeProtocolText("a=1"));
        Assert.False(parser.DecodeProtocolText("a=1\r\n"));
        // Parsing stops at b=2=3. Names ends holding only a, so c=4 after it is never read.
        Assert.False(parser.DecodeProtocolText("a=1\r\nb=2=3\r\nc=4"));
        Assert.Equal(new[] { "a" }, parser.Names);
    }
}

public class ConfigParserTests
{
    class Row : ConfigParserBase
    {
        public List<string> Rows = new List<string>();
        /// <summary>
        /// Reads the columns in order (number, string, float) and formats the float invariantly, so
        /// the expected text does not depend on culture.
        /// </summary>
        public override void ReadOneLine() { Rows.Add(ReadNumber() + " " + ReadString() + " " + ReadFloat().ToString(System.Globalization.CultureInfo.InvariantCulture)); }
    }

    [Fact]
    public void LoadsRowsAndReportsBadOnesByFileAndLine()
    {
        ConfigParserManager.Files.Clear();
        var table = new Row();
        // Line by line: 1 loads; 2 (empty) and 3 (comment) are skipped; 4 fails on x; 5 loads,
        // with the doubled tab treated as one separator; 6 lacks its float. Errors name the table
        // and the 1-based line.
        ConfigParserManager.Push(table, new StringReader("1\tone\t1.5\n\n// comment\nx\tbad\t1\n2\t\ttwo\t2.5\n3\tshort\n"), "Rows");
        var culture = System.Globalization.CultureInfo.CurrentCulture;
        // Under de-DE the decimal separator is a comma, so reading 1.5 and 2.5 correctly shows
        // ReadFloat does not follow the current culture.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        ConfigParserManager.LoadAllFiles();
        System.Globalization.CultureInfo.CurrentCulture = culture;
        Assert.Equal(new[] { "1 one 1.5", "2 two 2.5" }, table.Rows);
        Assert.Equal("Rows: 4\nRows: 6\n", ConfigParserManager.ErrorStr);
        ConfigParserManager.Files.Clear();
    }
}

public class CompressAndBasicFuncTests
{
    [Fact]
    public void RawDeflateRoundTrip()
    {
        // The repeated x's make the input compressible, and the non-ASCII characters check that
        // the text survives encoding in both directions.
        string text = "{\"type\":6,\"JsonStr\":\"统计\"}" + new string('x', 3000);
        byte[] packed = CompressHelper.CompressString(text);
        Assert.True(packed.Length < text.Length);
        Assert.Equal(text, CompressHelper.DecompressString(packed));
        Assert.Empty(CompressHelper.DecompressBytes(new byte[0]));
    }

    [Fact]
    public void Md5AndFileInUse()
    {
        // The well-known MD5 digest of abc, given as lowercase hex.
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", BasicFunc.MD5String("abc"));
        string path = Path.GetTempFileName();
        Assert.False(BasicFunc.IsFileInUse(path));
        using (File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            Assert.True(BasicFunc.IsFileInUse(path));
        File.Delete(path);
        // A missing file also counts as in use, so true means the file could not be opened, not
        // only that it is locked.
        Assert.True(BasicFunc.IsFileInUse(path));
    }
}

public class HTTPBaseTests
{
    [Fact]
    public void GetAndPostReachALocalListener()
    {
        HttpListener listener = new HttpListener();
        // Derives a port in 18000–18999 from the process id, so separate test processes rarely
        // collide. For example, process 4321 listens on 18321.
        int port = 18000 + Environment.ProcessId % 1000;
        string url = $"http://127.0.0.1:{port}/";
        listener.Prefixes.Add(url);
        listener.Start();
        // Answers exactly three requests, echoing method, query and body, and replies 404 when the
        // query contains fail.
        var server = Task.Run(() =>
        {
            for (int i = 0; i < 3; i++)
            {
                var ctx = listener.GetContext();
                string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                ctx.Response.StatusCode = ctx.Request.Url.Query.Contains("fail") ? 404 : 200;
                byte[] reply = Encoding.UTF8.GetBytes(ctx.Request.HttpMethod + " " + ctx.Request.Url.Query + " " + body);
                ctx.Response.OutputStream.Write(reply);
                ctx.Response.Close();
            }
        });
        var http = new HTTPBase();
        Assert.Equal("GET ?a=1&b=2 ", http.Get(url, new Dictionary<string, string> { ["a"] = "1", ["b"] = "2" }));
        // Post sends the pairs as a form body with no query string, so the echo has an empty query
        // between two spaces.
        Assert.Equal("POST  k=v&x=y", http.Post(url, new Dictionary<string, string> { ["k"] = "v", ["x"] = "y" }));
        // Even a 404 reply comes back as its body instead of throwing. WebException arises only
        // when nothing answers, as below once the listener is closed.
        Assert.Equal("GET ?fail=1 ", http.Get(url, new Dictionary<string, string> { ["fail"] = "1" }));
        Assert.True(server.Wait(5000));
        listener.Close();
        Assert.Throws<WebException>(() => http.Get(url, new Dictionary<string, string>()));
        Assert.Throws<WebException>(() => http.Post(url, new Dictionary<string, string>()));
        Assert.Throws<WebException>(() => http.Post(url, "x"));
    }
}

public class IOPoolTests
{
    [Fact]
    public void TakeReturnReuseAndQuota()
    {
        var pool = new IOPool(64) { quota = 2 };
        IOContext first = pool.Take();
        first.writer.Write("hi");
        // Dirtying the position and cursor shows that Return resets a context for its next user.
        first.cursor = 5;
        pool.Return(first);
        IOContext again = pool.Take();
        Assert.Same(first, again);
        Assert.Equal(0L, again.stream.Position);
        Assert.Equal(0, again.cursor);
        Assert.Equal(64, again.Count);
        pool.Take();
        // Assert.Throws matches the exact type, so going past the quota of 2 must throw a plain
        // Exception, not a subclass.
        Assert.Throws<Exception>(() => pool.Take());
        Assert.Equal(2, pool.countInUse);
    }
}

public class PackToolTests
{
    [Fact]
    public void RegisteredPacketsAreStampedAndDispatched()
    {
        GlobalDefine.RegPacket();
        var packet = new PK_AnalyticsEvent_CMD();
        PackTool.SetPackType(packet);
        Assert.Equal((short)PacketType.AnalyticsEvent_CMD, packet.type);
        // RegPacket's log also names packets registered besides the one used here.
        Assert.Contains("PK_Global_CMD", PackTool.LogStr);
        Assert.Throws<PacketExecption>(() => PackTool.SetPackType(new PK_JsonPack()));

        IPacket received = null;
        PackTool.recvFunc.RegRecvFunc(packet.type, p => received = p);
        // A type with no registered handler is ignored without throwing.
        PackTool.recvFunc.CallRecvFunc(new PK_JsonPack { type = 999 });
        Assert.Null(received);
        PackTool.recvFunc.CallRecvFunc(packet);
        Assert.Same(packet, received);
        // The receive table is static, so the handler is removed so that it does not fire in other
        // tests.
        PackTool.recvFunc.RecvFuncList.Clear();
    }
}

public class MoneyToolTests
{
    [Fact]
    public void AddsSubtractsAndShowsTheHighestGroupWithThreeDecimals()
    {
        var money = new MoneyTool("1.8", "A");
        // Groups of 0–999 are stored lowest first. Index 2 holds whole A, so 1.8A is 1 there and
        // 800 in the group below.
        Assert.Equal(new[] { 0, 800, 1 }, money.MoneyList);
        Assert.Equal("1.800A", money.GetMoney());
        money.Jia("999.5", "A");
        // 1.8A plus 999.5A is 1001.3A, which moves up to 1.0013B and is shown as the top group
        // with three decimals: 1.001B.
        Assert.Equal("1.001B", money.GetMoney());
        money.Jian("1.0", "B");
        // 1001.3A minus 1000A leaves 1.3A.
        Assert.Equal("1.300A", money.GetMoney());
        money.Jian("2.0", "A");
        // Subtracting more than is held clamps at zero, which is shown with no group letter.
        Assert.Equal("0.000", money.GetMoney());
        // The highest non-zero group is index 3 (B). Only the next group down becomes decimals,
        // and the lowest 999 is dropped.
        Assert.Equal("999.999B", new MoneyTool(new[] { 0, 999, 999, 999, 0, 0 }).GetMoney());
    }
}
