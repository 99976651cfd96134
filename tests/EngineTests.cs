using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class EngineTests
	{
		class Probe : MonoBehaviour
		{
			public List<string> calls = new List<string>();
			public Probe link;
			void Awake() { calls.Add("Awake"); }
			void OnEnable() { calls.Add("OnEnable"); }
			void Start() { calls.Add("Start"); StartCoroutine(Later()); }
			void Update() { if (!calls.Contains("Update")) calls.Add("Update"); }
			IEnumerator Later() { yield return new WaitForSeconds(0.5f); calls.Add("Later"); }
			void OnDisable() { calls.Add("OnDisable"); }
			void OnDestroy() { calls.Add("OnDestroy"); }
		}

		[Fact]
		public void FirstSceneLoadsTheSavedLevelOnTheHomeScreen()
		{
			Game.Start(_ => PlayerPrefs.SetInt("currentLevel", 2));
			Assert.Equal("Level2", Game.Scene);
			Assert.True(Game.Active("PlayButton"));
			Assert.NotNull(SoundManager.instance);
			Game.NoExceptions();
		}

		[Fact]
		public void LifecycleCoroutinesDestroyAndTimeScaleFollowUnity()
		{
			Host.Reset(null);
			var go = new GameObject("probe");
			Probe p = go.AddComponent<Probe>();
			Assert.Equal(new[] { "Awake", "OnEnable" }, p.calls);
			Host.Step();
			Assert.Equal(new[] { "Awake", "OnEnable", "Start", "Update" }, p.calls);
			Time.timeScale = 0f;
			Host.Run(1f);
			Assert.DoesNotContain("Later", p.calls);
			Time.timeScale = 1f;
			Host.Run(0.5f);
			Assert.Contains("Later", p.calls);
			Object.Destroy(go);
			Assert.True(go);
			Host.Step();
			Assert.False(go);
			Assert.True(p == null);
			Assert.Equal(new[] { "OnDisable", "OnDestroy" }, p.calls.GetRange(p.calls.Count - 2, 2));
		}

		[Fact]
		public void InstantiateClonesTheHierarchyAndPointsInnerReferencesAtTheClones()
		{
			Host.Reset(null);
			GameObject prefab = Host.Prefab("Prefab");
			Probe outer = prefab.AddComponent<Probe>();
			var child = new GameObject("Child");
			child.transform.SetParent(prefab.transform, false);
			outer.link = child.AddComponent<Probe>();
			Assert.Empty(outer.calls);
			Probe clone = Object.Instantiate(outer, new Vector3(1, 2, 3), Quaternion.identity);
			Assert.Equal("Prefab(Clone)", clone.name);
			Assert.NotSame(outer.link, clone.link);
			Assert.Same(clone.transform.GetChild(0).gameObject, clone.link.gameObject);
			Assert.Equal(new Vector3(1, 2, 3), clone.link.transform.position);
			Assert.Contains("Awake", clone.link.calls);
		}
	}
}
