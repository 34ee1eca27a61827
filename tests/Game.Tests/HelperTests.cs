/*
 * Calls the static Helper routines on small hand-built object trees, without starting the game.
 * Each test starts from Engine.Reset. Destruction is checked only after Engine.Step, since removal
 * waits for the end of the frame. The last test serves one HTTP request locally and steps the
 * coroutine until it finishes.
 */
using System.Collections;
using System.Net;
using Common;
using UnityEngine;
using Xunit;

public class HelperTests
{
    public HelperTests() { Engine.Reset(); }

    /// <summary>
    /// Builds root with a and c as children and b under a, so a search order or pre-order listing
    /// can be told apart.
    /// </summary>
    static GameObject Tree(out GameObject a, out GameObject b, out GameObject c)
    {
        var root = new GameObject("root");
        a = new GameObject("a"); b = new GameObject("b"); c = new GameObject("c");
        a.transform.parent = root.transform;
        b.transform.parent = a.transform;
        c.transform.parent = root.transform;
        return root;
    }

    [Fact]
    public void FindChildSearchesDepthFirstAndLogsMisses()
    {
        var root = Tree(out var a, out var b, out var c);
        var twin = new GameObject("b");
        twin.transform.parent = c.transform;
        // b under a is found before the twin b under c, so the search goes depth-first; the root
        // itself also matches.
        Assert.Same(b, Helper.FindChild(root, "b"));
        Assert.Same(root, Helper.FindChild(root, "root"));
        Assert.Null(Helper.FindChild(null, "b"));
        var output = new StringWriter();
        Console.SetOut(output);
        // Only the first miss prints "zzz Not Find in root"; passing false and FindChildWithoutLog
        // stay silent.
        Assert.Null(Helper.FindChild(root, "zzz"));
        Assert.Null(Helper.FindChild(root, "zzz", false));
        Assert.Null(Helper.FindChildWithoutLog(root, "zzz"));
        Assert.Null(Helper.FindChildWithoutLog(null, "b"));
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        Assert.Equal("zzz Not Find in root", output.ToString().Trim());
        var camera = new GameObject("cam") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        // With a null root, the name camera returns the object tagged MainCamera.
        Assert.Same(camera, Helper.FindChild(null, "camera"));
    }

    [Fact]
    public void BindKeepsOrResetsTheLocalPose()
    {
        var parent = new GameObject("parent");
        parent.transform.localPosition = new Vector3(100, 0, 0);
        parent.transform.localScale = new Vector3(2, 2, 2);
        var item = new GameObject("item");
        item.transform.localPosition = new Vector3(5, 6, 0);
        item.transform.localEulerAngles = new Vector3(0, 0, 90);
        // Binding keeps the child's local position and rotation; with true, it resets position and
        // rotation to zero and scale to one.
        Helper.Bind(parent.transform, item);
        Assert.Same(parent.transform, item.transform.parent);
        Assert.Equal(new Vector3(5, 6, 0), item.transform.localPosition);
        Assert.Equal(90f, item.transform.localEulerAngles.z, 3);

        var other = new GameObject("other");
        other.transform.localPosition = new Vector3(7, 7, 7);
        Helper.Bind(parent.transform, other, true);
        Assert.Equal(Vector3.zero, other.transform.localPosition);
        Assert.Equal(Vector3.one, other.transform.localScale);
        Assert.Equal(0f, other.transform.localEulerAngles.z);

        var moved = new GameObject("moved");
        // Binding by name parents under the named child; with an unknown name the object is not
        // attached, so parent keeps its two children.
        Helper.Bind(parent, "item", moved);
        Assert.Same(item.transform, moved.transform.parent);
        Helper.Bind(parent, "none", new GameObject("lost"));
        Assert.Equal(2, parent.transform.childCount);
    }

    [Fact]
    public void ActiveObjectSetsTheWholeTree()
    {
        var root = Tree(out var a, out var b, out var c);
        Helper.ActiveObject(root, false);
        Assert.All(new[] { root, a, b, c }, g => Assert.False(g.activeSelf));
        // Activating a also sets b, but b stays inactive in the hierarchy because root is still
        // off.
        Helper.ActiveObject(a, true);
        Assert.True(b.activeSelf);
        Assert.False(b.activeInHierarchy);
        Helper.ActiveObject(null, true);
    }

    [Fact]
    public void DestroyChildrenRemovesThemAtTheEndOfTheFrame()
    {
        var root = Tree(out var a, out var b, out var c);
        Helper.DestroyChildren(root);
        // Right after the call the children still exist; one engine step removes all three,
        // grandchild included.
        Assert.True(a != null);
        Engine.Step(0.025f);
        Assert.True(a == null && b == null && c == null);
        Assert.Equal(0, root.transform.childCount);
    }

    [Fact]
    public void GetChildrenListsPreOrderAndProcessAllChildrenVisitsEach()
    {
        var root = Tree(out var a, out var b, out var c);
        // Listing is pre-order and includes the root; a null root gives an empty list.
        Assert.Equal(new[] { root, a, b, c }, Helper.GetChildren(root));
        var names = new List<string>();
        Helper.ProcessAllChildren(root, g => names.Add(g.name));
        Assert.Equal(new[] { "root", "a", "b", "c" }, names);
        Assert.Empty(Helper.GetChildren(null));
    }

    [Fact]
    public void RemoveLayerTagAndComponentDestroyTheMatchingObjects()
    {
        var root = Tree(out var a, out var b, out var c);
        b.layer = 8; root.layer = 8;
        // Objects on layer 8 are destroyed, the root included.
        Helper.RemoveLayer(root, 8);
        Engine.Step(0.025f);
        Assert.True(root == null && b == null);

        root = Tree(out a, out b, out c);
        c.tag = "Keep";
        Helper.RemoveNotThisTag(root, "Keep");
        Engine.Step(0.025f);
        // Untagged a and b go, while tagged c and the untagged root stay.
        Assert.True(a == null && b == null && c != null && root != null);

        root = Tree(out a, out b, out c);
        b.AddComponent<BoxCollider>();
        // The object carrying the component is destroyed, not just the component.
        Helper.RemoveComponent<BoxCollider>(root);
        Engine.Step(0.025f);
        Assert.True(b == null && a != null);
    }

    [Fact]
    public void MeshBoundsScaleByEachObjectAndMerge()
    {
        var root = new GameObject("root");
        Assert.Equal(Vector3.zero, Helper.GetMeshBounds(root).size);
        root.AddComponent<MeshFilter>().sharedMesh = new Mesh { bounds = new Bounds(Vector3.zero, new Vector3(1, 1, 1)) };
        var child = new GameObject("child");
        child.transform.parent = root.transform;
        root.transform.localScale = new Vector3(2, 1, 1);
        child.AddComponent<MeshFilter>().sharedMesh = new Mesh { bounds = new Bounds(new Vector3(3, 0, 0), new Vector3(2, 2, 2)) };
        child.SetActive(false);
        child.AddComponent<MeshFilter>();
        Bounds bounds = Helper.GetMeshBounds(root);
        // Each mesh is scaled by its own object's local scale, and the inactive child still
        // counts: root spans −1 to 1 in x (size 1 × 2), child 2 to 4, so the merged size is 5, 2,
        // 2.
        Assert.Equal(new Vector3(5, 2, 2), bounds.size);
    }

    [Fact]
    public void ColourQueueMaterialAndEffectRenderChanges()
    {
        var root = new GameObject("root");
        var mesh = root.AddComponent<MeshRenderer>();
        var child = new GameObject("child");
        child.transform.parent = root.transform;
        var skinned = child.AddComponent<SkinnedMeshRenderer>();
        var sprite = child.AddComponent<SpriteRenderer>();
        var red = new Color(1, 0, 0, 1);
        Helper.UpdateObjectColor(root, red);
        Assert.Equal(red, sprite.material.color);
        Helper.SetObjectQueue(root, 3000);
        // Queue and material changes reach mesh and skinned renderers but not the sprite, whose
        // queue stays 2000; disabling effect rendering turns off only the sprite.
        Assert.Equal(3000, mesh.material.renderQueue);
        Assert.Equal(3000, skinned.material.renderQueue);
        Assert.Equal(2000, sprite.material.renderQueue);
        var material = new Material();
        Helper.SetObjectMaterial(root, material);
        Assert.Same(material, skinned.material);
        Assert.NotSame(material, sprite.material);
        Helper.EnableEffectRender(root, false);
        Assert.True(mesh.enabled);
        Assert.True(skinned.enabled);
        Assert.False(sprite.enabled);
    }

    class Runner : MonoBehaviour
    {
        public bool Done;
        /// <summary>
        /// Steps HttpRequest's enumerator by hand, passing on each yielded value, and sets Done
        /// only once it is exhausted.
        /// </summary>
        public IEnumerator Fetch(string url)
        {
            IEnumerator request = Helper.HttpRequest(url);
            while (request.MoveNext()) yield return request.Current;
            Done = true;
        }
    }

    [Fact]
    public void HttpRequestWaitsForTheResponse()
    {
        HttpListener listener = new HttpListener();
        // The port is chosen from the process ID to keep concurrent test processes apart.
        string url = $"http://127.0.0.1:{19000 + Environment.ProcessId % 1000}/";
        listener.Prefixes.Add(url);
        listener.Start();
        var server = Task.Run(() =>
        {
            var ctx = listener.GetContext();
            // The 200 ms delay keeps the request unfinished after the first engine step.
            Thread.Sleep(200);
            ctx.Response.OutputStream.Write(System.Text.Encoding.UTF8.GetBytes("ok"));
            ctx.Response.Close();
            return ctx.Request.Url.PathAndQuery;
        });
        var runner = new GameObject("runner").AddComponent<Runner>();
        runner.StartCoroutine(runner.Fetch(url + "file?x=1"));
        Engine.Step(0.025f);
        Assert.False(runner.Done);
        // Steps up to 200 times, 10 ms apart, about two seconds, until the coroutine finishes.
        for (int i = 0; i < 200 && !runner.Done; i++) { Thread.Sleep(10); Engine.Step(0.025f); }
        Assert.True(runner.Done);
        // The server saw the path and query string as requested.
        Assert.Equal("/file?x=1", server.Result);
        listener.Close();
    }
}
