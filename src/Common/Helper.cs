/*
 * Static Unity helpers that search, walk, re-parent, recolor, show or hide and destroy parts of a
 * GameObject hierarchy, plus a raycast blocking test and a coroutine that waits on an HTTP GET.
 * Searches and full-tree walks recurse depth first through transform children, visiting a node
 * before its children. FindChild and FindChildWithoutLog share the static result field, and
 * GetChildren, RemoveLayer and ProcessAllChildren share the static results list. Each call clears
 * and refills that state, so only one such call may run at a time. Destroy takes effect at the end
 * of the frame, so the index loops over childCount finish without the children shifting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Common
{
    /// <summary>
    /// Callback that ProcessAllChildren runs once per node, starting with the root.
    /// </summary>
    public delegate void GameObjectHandle(GameObject o);

    /// <summary>
    /// 功能描述：辅助类
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// Buffer filled by Browse and handed out as is by GetChildren; the next GetChildren call
        /// clears it, so a caller that keeps the list must copy it first.
        /// </summary>
        static List<GameObject> results = new List<GameObject>();
         

        /// <summary>
        /// Match slot written by Search; both Find methods reset it to null before searching.
        /// </summary>
        static GameObject result = null;
        /// <summary>
        /// 查找子对象
        /// </summary>
        /// <param name="o"></param>
        /// <param name="name"></param>
        static void Search(GameObject o, string name)
        {
            if (o == null) return;

            // A later visited node with the same name overwrites the match. Once result is set,
            // each call returns right after this name check, so later siblings of the matched node
            // and of its ancestors are still compared but never descended into. Example: a root
            // with children B and C, both named X, gives B first and then C.
            if (o.name == name)
                result = o;

            if (result != null)
                return;

            int n = o.transform.childCount;
            for (int i = 0; i < n; ++i)
            {
                GameObject child = o.transform.GetChild(i).gameObject;
                Search(child, name);
            }
        }

        /// <summary>
        /// Runs the same search as FindChild, without the camera shortcut or the miss log; a null o
        /// returns null.
        /// </summary>
        public static GameObject FindChildWithoutLog(GameObject o, string name)
        {
            result = null;
            if (o == null)
                return null;

            Search(o, name);

            return result;
        }

        /// <summary>
        /// 查找子对象
        /// </summary>
        /// <param name="o"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static GameObject FindChild(GameObject o, string name, bool IsShowLog = true)
        {
            // The name "camera" is a special key: it returns the main camera's object whatever o
            // is, even null, and throws if no camera is tagged MainCamera.
            if (name == "camera")//返回主摄像机
            {
                return Camera.main.gameObject;
            }

            if (o == null)
                return null;

            result = null;
            Search(o, name);
            if (result == null)
            {
                if (IsShowLog)
                {
                    Debug.Log(name + " Not Find in " + o.name);
                }
            }

            return result;
        }

        public static void Bind(GameObject o, string bindName, GameObject item)
        {
            // FindChild also logs on a miss, so a missing bind node writes two log lines.
            GameObject bindNode = FindChild(o, bindName);
            if (bindNode != null)
                Bind(bindNode.transform, item, false);
            else
                Debug.Log("Not found bind node " + bindName);
        }

        /// <summary>
        /// Setting transform.parent keeps the world pose, so the saved local values are written
        /// back and the item keeps its old local offset, rotation and scale under the new parent.
        /// With bReset it moves to the parent's origin with identity rotation and unit scale.
        /// </summary>
        public static void Bind(Transform o, GameObject item, bool bReset = false)
        {
            Vector3 pos = item.transform.localPosition;
            Quaternion rot = item.transform.localRotation;
            Vector3 scale = item.transform.localScale;
            item.transform.parent = o;
            if (!bReset)
            {
                item.transform.localPosition = pos;
                item.transform.localRotation = rot;
                item.transform.localScale = scale;
            }
            else
            {
                item.transform.localPosition = new Vector3();
                item.transform.localRotation = Quaternion.identity;
                item.transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }

        #region　　　拾取方式判断鼠标目标

        /// <summary>
        /// 拾取方式判断鼠标下有无玩家
        /// </summary>
        /// <returns></returns>
        static public int QueryCursorPlayer()
        {
            // Casts a ray from the mouse through the main camera against layer 8 only, up to 1000
            // units; every path returns -1.
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit[] hits = Physics.RaycastAll(ray, 1000f, 1 << 8);
            if (hits == null)
                return -1;

            return -1;
        }

        #endregion

        /// <summary>
        /// 改变物体的颜色
        /// </summary>
        /// <param name="o"></param>
        /// <param name="color"></param>
        static public void UpdateObjectColor(GameObject o, Color color)
        {
            // GetComponentsInChildren includes o itself and skips inactive objects.
            // Renderer.materials gives each renderer its own material instances, so the shared
            // materials keep their color.
            Renderer[] rList = o.gameObject.GetComponentsInChildren<Renderer>();
            for (int r = 0; r < rList.Length; ++r)
            {
                Renderer vRender = rList[r];
                for (int m = 0; m < vRender.materials.Length; ++m)
                {
                    vRender.materials[m].color = color;
                }
            }
        }

        /// <summary>
        /// Only MeshRenderer and SkinnedMeshRenderer materials change; other renderer kinds keep
        /// their queue.
        /// </summary>
        static public void SetObjectQueue(GameObject o,int queue)
        {
            MeshRenderer[] rList = o.gameObject.GetComponentsInChildren<MeshRenderer>();
            for (int r = 0; r < rList.Length; ++r)
            {
                Renderer vRender = rList[r];
                for (int m = 0; m < vRender.materials.Length; ++m)
                {
                    vRender.materials[m].renderQueue = queue;
                }
            }

            SkinnedMeshRenderer[] sList = o.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
            for (int r = 0; r < sList.Length; ++r)
            {
                Renderer vRender = sList[r];
                for (int m = 0; m < vRender.materials.Length; ++m)
                {
                    vRender.materials[m].renderQueue = queue;
                }
            }
        }

        static public void SetObjectMaterial(GameObject o, Material m)
        {
            MeshRenderer[] rList = o.gameObject.GetComponentsInChildren<MeshRenderer>();
            for (int r = 0; r < rList.Length; ++r)
            {
                rList[r].material = m;
            }

            SkinnedMeshRenderer[] sList = o.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
            for (int r = 0; r < sList.Length; ++r)
            {
                sList[r].material = m;
            }
        }

        /// <summary>
        /// 显示特效渲染
        /// </summary>
        /// <param name="o"></param>
        /// <param name="enable"></param>
        static public void EnableEffectRender(GameObject o, bool enable)
        {
            Renderer[] rList = o.gameObject.GetComponentsInChildren<Renderer>();
            for (int r = 0; r < rList.Length; ++r)
            {
                // Mesh and skinned renderers are skipped, so only the other Renderer kinds are
                // shown or hidden.
                if (rList[r] is MeshRenderer || rList[r] is SkinnedMeshRenderer)
                    continue;
                rList[r].enabled = enable;
            }
        }

        /// <summary>
        /// 移除含有指定组件的对象
        /// </summary>
        /// <param name="o"></param>
        public static void RemoveComponent<T>(GameObject o) where T : Component
        {
            // Destroys whole GameObjects, not just the components, including o itself when it
            // carries T.
            T[] result = o.GetComponentsInChildren<T>();
            foreach (T item in result)
                UnityEngine.Object.Destroy(item.gameObject);
        }

        /// <summary>
        /// 移除非指定标签的子对象
        /// </summary>
        /// <param name="o"></param>
        public static void RemoveNotThisTag(GameObject o, string tag)
        {
            // Checks only direct children; deeper descendants go with their destroyed parent.
            int n = o.transform.childCount;
            for (int i = 0; i < n; ++i)
            {
                GameObject child = o.transform.GetChild(i).gameObject;
                if (child.tag == tag)
                    continue;
                else
                    UnityEngine.Object.Destroy(child);
            }
        }

        /// <summary>
        /// 移除指定层级的节点
        /// </summary>
        /// <param name="o"></param>
        /// <param name="layer"></param>
        public static void RemoveLayer(GameObject o, int layer)
        {
            // The list holds o and every descendant, active or not, so o itself is destroyed too
            // when it is on the layer.
            List<GameObject> list = GetChildren(o);
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (list[i].layer == layer)
                {
                    UnityEngine.Object.Destroy(list[i]);
                }
            }
        }

        /// <summary>
        /// 遍历体系
        /// </summary>
        /// <param name="o"></param>
        private static void Browse(GameObject o)
        {
            if (o == null)
                return;
            results.Add(o);
            int n = o.transform.childCount;
            for (int i = 0; i < n; ++i)
            {
                GameObject child = o.transform.GetChild(i).gameObject;
                Browse(child);
            }
        }

        /// <summary>
        /// 激活或隐藏对象
        /// </summary>
        /// <param name="o"></param>
        /// <param name="active"></param>
        static public void ActiveObject(GameObject o, bool active)
        {
            if (o == null)
                return;

            // SetActive is applied to every node, not only the root, so each child's own active
            // flag also ends up equal to active.
            o.SetActive(active);

            int n = o.transform.childCount;
            for (int i = 0; i < n; ++i)
            {
                GameObject child = o.transform.GetChild(i).gameObject;
                ActiveObject(child, active);
            }
        }

        /// <summary>
        /// 销毁所有子对象
        /// </summary>
        /// <param name="o"></param>
        static public void DestroyChildren(GameObject o)
        {
            if (o == null)
                return;

            int n = o.transform.childCount;
            for (int i = 0; i < n; ++i)
            {
                GameObject child = o.transform.GetChild(i).gameObject;
                UnityEngine.Object.Destroy(child);
            }
        }

        /// <summary>
        /// 获取整个子体系
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static List<GameObject> GetChildren(GameObject o)
        {
            // Returns the shared results list, not a copy.
            results.Clear();
            Browse(o);
            return results;
        }

        /// <summary>
        /// 处理指定GameObject的所有子对象
        /// </summary>
        public static void ProcessAllChildren(GameObject o, GameObjectHandle handler)
        {
            // The handler must not call GetChildren, directly or through RemoveLayer or
            // ProcessAllChildren. That would clear the list being enumerated, and the foreach
            // would throw.
            List<GameObject> children = GetChildren(o);
            foreach (GameObject c in children)
                handler(c);
        }

        /// <summary>
        /// 获取物体渲染区域
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static Bounds GetMeshBounds(GameObject obj)
        {
            Bounds meshBounds = new Bounds();

            Bounds bounds = new Bounds();
            bool found = false;
            // The true argument includes inactive children. If no mesh is found, the default
            // Bounds is returned, with its center at zero and zero size.
            Component[] arr = obj.GetComponentsInChildren(typeof(MeshFilter), true);
            for (int i = 0; i < arr.Length; ++i)
            {
                MeshFilter mf = arr[i] as MeshFilter;
                // Bounds stay in mesh space and are scaled only by each object's own local scale.
                // Position, rotation and parent scale are ignored. The first mesh found starts
                // the result; later ones are merged into it.
                if (mf == null || mf.sharedMesh == null)
                    continue;
                bounds = mf.sharedMesh.bounds;
                Vector3 size = bounds.size;
                size.Scale(mf.transform.localScale);
                bounds.size = size;
                if (!found)
                    meshBounds = bounds;
                else
                    meshBounds.Encapsulate(bounds);
                found = true;
            }

            return meshBounds;
        }

        public static bool ColliderTest(Vector3 v1, Vector3 v2)
        {
            // Both ends are raised 2 units on y, then a ray as long as their distance is cast
            // against layers 13 and 14; true means something on those layers lies between them.
            // Example: v1 = (0,0,0) and v2 = (10,0,0) cast from (0,2,0) along +x for 10 units.
            Vector3 p1 = v1;
            p1.y = v1.y + 2.0f;
            Vector3 p2 = v2;
            p2.y = v2.y + 2.0f;

            Vector3 direct = p2 - p1;
            direct.Normalize();
            Ray ray = new Ray(p1, direct);
            return Physics.Raycast(ray, Vector3.Distance(p1, p2), (1 << 13) | (1 << 14));

        }

        /// <summary>
        /// Http的Get请求
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static IEnumerator HttpRequest(string url)
        {
            // Yielding the WWW suspends the calling coroutine until the download finishes; the WWW
            // is then disposed, and the response is not passed back.
            using (WWW www = new WWW(url))
                yield return www;
        }
    }

}
