/*
 * Drives the sample Host through its text commands with the console redirected into a StringWriter
 * and checks the printed lines. xUnit builds a new instance per test, so each test has its own
 * Host and buffer, and the Host constructor has already created both providers. Some tests call
 * Stop, Dispose or the providers directly to reach the shutdown and failure paths.
 */
using System;
using System.IO;
using System.Linq;
using SampleHost;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformManagement.FeatureProvider;
using Xunit;

public class FeatureProviderTests
{
    private StringWriter m_Output = new StringWriter();
    private Host m_Host;

    public FeatureProviderTests()
    {
        // Redirected before the Host is built, because its constructor prints the Create line for
        // each provider that tests look for.
        Console.SetOut(m_Output);
        m_Host = new Host();
    }

    /// <summary>
    /// Raises the startup events once per call, then runs the commands in order; the returned text
    /// holds everything printed since construction.
    /// </summary>
    private string Run(params string[] commands)
    {
        m_Host.FeatureManager.Start();
        foreach (string command in commands)
        {
            m_Host.Execute(command);
        }
        return m_Output.ToString();
    }

    /// <summary>
    /// Execute splits commands on spaces, so the returned insert command works only while the temp
    /// path contains none.
    /// </summary>
    private static string Files(string nodes, string menu)
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path + ".nodes", nodes);
        File.WriteAllText(path + ".menu", menu);
        return "insert " + path + ".nodes " + path + ".menu";
    }

    /// <summary>
    /// Implements IFeatureManager alone, without IComponentStateEvents, and returns null
    /// everywhere.
    /// </summary>
    private class BareFeatureManager : IFeatureManager
    {
        public object GetFeature(string featureName) { return null; }
        public string SelectedPlatform { get { return null; } }
        public object GetPlatformObjectAccess() { return null; }
    }

    [Fact]
    public void StartAddsNodesAndListenerAndShutDownRemovesIt()
    {
        string output = Run("select Platform");
        Assert.Contains("ContextmenuProvider: Create True, VerifyConfiguration 0", output);
        Assert.Contains("navigator: nodes added", output);
        Assert.Contains("selected node: Platform", output);
        // Navigator cookies start at 1, so the listener added at startup is cookie 1, and Stop
        // must remove it.
        m_Host.Stop();
        Assert.Contains("navigator: listener 1 removed: True", m_Output.ToString());
    }

    [Fact]
    public void CreateWithoutFeatureManagerOrStateEventsFails()
    {
        ContextmenuProvider provider = new ContextmenuProvider();
        NodeContextMenuProviderPrototype prototype = new NodeContextMenuProviderPrototype();
        // Before any Create there is no feature manager, so the base class reports CreateFailed.
        Assert.Equal((long)ComponentFailures.CreateFailed, prototype.VerifyConfiguration());
        Assert.False(provider.Create(null, null));
        Assert.Equal((long)ComponentFailures.CreateFailed, provider.VerifyConfiguration());
        Assert.False(prototype.Create(new BareFeatureManager(), null));
        // Each line follows the console handler layout of component name, module/submodule/code
        // and severity; the two prefixes differ only in component name.
        string[] lines = m_Output.ToString().Split('\n');
        Assert.Contains(lines, l => l.StartsWith("torneTec.PlatformManagement.FeatureProvider 7/42/1 Error: Connecting"));
        Assert.Contains(lines, l => l.StartsWith("NodeContextMenuProviderPrototype 7/42/1 Error: Connecting"));
    }

    [Fact]
    public void InsertFromStreams()
    {
        string output = Run(Files("<Nodes><Node Name=\"Platform\" /></Nodes>",
            "<Menu><MenuEntry Node=\"Platform\" Text=\"Load\" /><MenuEntry Node=\"Platform\" Text=\"Run\" State=\"0\" /></Menu>"),
            "menu Platform");
        // Ids start at 1000 and follow document order. Load has no State attribute and shows state
        // 1, while Run keeps its parsed 0.
        Assert.Contains("ids: 1000 1001", output);
        Assert.Contains("entry 1000 \"Load\" parent -1 type 0 state 1", output);
        Assert.Contains("entry 1001 \"Run\" parent -1 type 0 state 0", output);
    }

    [Fact]
    public void InsertLeavesOutUndeclaredNodesAndNestsChildren()
    {
        string output = Run(Files("<Nodes><Node Name=\"Device\" /></Nodes>",
            "<Menu><MenuEntry Node=\"Platform\" Text=\"Out\" /><MenuEntry Node=\"Device\" Text=\"Tools\" Type=\"1\">" +
            "<MenuEntry Node=\"Device\" Text=\"Check\" /></MenuEntry></Menu>"), "menu Device", "menu Platform");
        // Only Device is declared, so the Platform entry is skipped without using an id. Tools
        // takes 1000, and its nested Check takes 1001 with parent 1000, the id that the recursion
        // passes down.
        Assert.Contains("ids: 1000 1001", output);
        Assert.Contains("entry 1001 \"Check\" parent 1000 type 0 state 1", output);
        Assert.DoesNotContain("Out", output);
    }

    [Fact]
    public void InsertEntryGivesIdAndMinusOneAfterShutDown()
    {
        Assert.Contains("id: 1000", Run("add Platform -1 Extra entry", "menu Platform"));
        Assert.Contains("entry 1000 \"Extra entry\" parent -1", m_Output.ToString());
        // After the shutdown events, the expected result is -1 instead of the next id, 1001.
        m_Host.Stop();
        m_Host.Execute("add Platform -1 Late");
        Assert.Contains("id: -1", m_Output.ToString());
    }

    [Fact]
    public void HandlerGetsClicksAndStateUntilUnregistered()
    {
        string output = Run("add Platform -1 Extra", "register 1000", "click Platform 1000", "menu Platform",
            "unregister 1000", "click Platform 1000", "menu Platform");
        // Id 1000 is not a navigator item, so Click routes it to ExecuteMenuCommand. Client
        // toggles the id into its checked set and then reports state 3. After unregister, no
        // second client line may appear, and the state falls back to 1.
        Assert.Contains("client: menu entry 1000 on Platform", output);
        Assert.Contains("entry 1000 \"Extra\" parent -1 type 0 state 3", output);
        Assert.Single(output.Split('\n'), l => l.StartsWith("client:"));
        Assert.Contains("entry 1000 \"Extra\" parent -1 type 0 state 1", output);
        Assert.DoesNotContain("platform dialogs", output);
    }

    [Fact]
    public void RemoveDropsEntryAndHandler()
    {
        // Removal matches node, parent -1 and id 1000; afterwards neither the listing nor the
        // click may reach the entry.
        string output = Run("add Platform -1 Extra", "register 1000", "remove Platform -1 1000", "menu Platform",
            "click Platform 1000");
        Assert.DoesNotContain("entry 1000", output);
        Assert.DoesNotContain("client:", output);
    }

    [Fact]
    public void SelectedNodeFollowsNavigator()
    {
        // Only the last selection counts; the comma marks the end of the node name.
        Assert.Contains("selected node: Device,", Run("select Board1", "select Device"));
    }

    [Fact]
    public void SystemEntryGoesToDialogsForChildDeviceOrPlatform()
    {
        // The device name becomes the first command parameter, with true as the second. From
        // Platform the child Board2 is expected, and from Device the platform itself.
        string output = Run("click Platform 5 Board2", "click Device 6 Board2");
        Assert.Contains("platform dialogs: menu entry 5 on Platform for Board2", output);
        Assert.Contains("platform dialogs: menu entry 6 on Device for MultiProcessor", output);
    }

    [Fact]
    public void ProcessorBoardGetsItemsUntilConnectionsRemoved()
    {
        // Both item lines come from Board2, a ProcessorBoard; Device adds none.
        string output = Run("menu Board2", "menu Device");
        Assert.Contains("NodeContextMenuProviderPrototype: Create True, VerifyConfiguration 0", output);
        Assert.Equal(2, output.Split('\n').Count(l => l.StartsWith("item 99")));
        m_Host.Stop();
        Assert.Empty(m_Host.Navigator.CollectMenuItems(m_Host.Nodes["Board1"]));
    }

    [Fact]
    public void DisposedPrototypeGivesNoItems()
    {
        m_Host.Prototype.Dispose();
        Assert.DoesNotContain("item 99", Run("menu Board1"));
    }

    [Fact]
    public void PrototypeItemCallbacks()
    {
        // 999 is a navigator item, so Click calls InvokeMenuCommand and prints its null result as
        // "null".
        string output = Run("menu Board1", "click Board1 999");
        Assert.Contains("item 998 \"[Command 998]\" enabled True visible True image 0", output);
        Assert.Contains("item 999 \"[Command 999]\" enabled True visible True image 0", output);
        Assert.Contains("item 999: null", output);
    }

    [Fact]
    public void SelectedPlatformOnlyForProcessorBoard()
    {
        // Both nodes are owned by the platform, yet it is expected only for the ProcessorBoard
        // node.
        string output = Run("select Board1", "select Platform");
        Assert.Contains("selected node: Board1, platform: MultiProcessor", output);
        Assert.Contains("selected node: Platform, platform: none", output);
    }
}
