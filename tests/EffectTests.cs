/*
 * Builds one scene of small effect scripts on bare objects, steps it frame by frame and checks
 * each one: a random skin after the first frame, a prop jittering within millimetres, water
 * offsets tied to Time.time, the camera's depth texture, a lamp turned to its target, and smoke
 * gone by the end.
 */
using UnityEngine;
using Xunit;

// J23: the small scene effects, each doing what its code says.
public class EffectTests
{
	[Fact]
	public void WaterScrollsASkinIsPickedAPropJittersInPlaceALampLooksAtItsTargetAndSmokeGoes()
	{
		UVScroller water = null;
		GetRandomTexture skin = null;
		KicsitMozgatoBasz prop = null;
		LookatTarget lamp = null;
		destroyThisTimed smoke = null;
		Texture[] textures = World.Textures("skin", 3);
		World.Reset();
		Host.Build(() =>
		{
			Camera cam = World.Add<Camera>("camera", null, typeof(wordToSCreen));
			// Camera.main finds only an enabled camera tagged MainCamera, so the check through it
			// below needs this tag.
			cam.tag = "MainCamera";
			water = World.Add<UVScroller>("water", null, typeof(MeshRenderer));
			skin = World.Add<GetRandomTexture>("zombie", null, typeof(SkinnedMeshRenderer));
			skin.textures = textures;
			prop = World.Add<KicsitMozgatoBasz>("prop");
			prop.transform.position = new Vector3(2, 0, 3);
			lamp = World.Add<LookatTarget>("lamp");
			lamp.lookatTarget = World.Obj("target", null, new Vector3(5, 0, 5));
			cam.GetComponent<wordToSCreen>().target = lamp.lookatTarget.transform;
			smoke = World.Add<destroyThisTimed>("smoke");
			smoke.destroyTime = 2;
		});
		Host.Step();
		Assert.Contains(skin.renderer.material.mainTexture, textures);

		bool snapped = false;
		float lastZ = 3;
		for (int i = 0; i < 94; i++)
		{
			Host.Step();
			Vector3 p = prop.transform.position;
			Assert.InRange(p.x, 2, 2.01f);
			Assert.InRange(p.z, 3, 3.007f);
			// Records that z fell back at least once, so the prop must move back and forth and not
			// only one way.
			snapped |= p.z < lastZ;
			lastZ = p.z;
		}
		Assert.True(snapped);
		Assert.True(prop.transform.position.x > 2.005f);

		// The expected offsets grow with Time.time: at 2 seconds the offset is 0.2, giving (0.02,
		// 0.2) for _MainTex and about (-0.029, 0.2) for _BumpMap.
		float offset = Time.time * 0.1f;
		Assert.True((Vector3)water.renderer.material.GetTextureOffset("_MainTex") == new Vector3(offset / 10, offset, 0));
		Assert.True((Vector3)water.renderer.material.GetTextureOffset("_BumpMap") == new Vector3(offset / -7, offset, 0));
		Assert.Equal(DepthTextureMode.Depth, Camera.main.depthTextureMode);

		Assert.True(Vector3.Angle(lamp.transform.forward, new Vector3(5, 0, 5)) < 0.1f);
		lamp.lookatTarget.transform.position = new Vector3(-3, 4, 0);
		Host.Step();
		Assert.True(Vector3.Angle(lamp.transform.forward, new Vector3(-3, 4, 0)) < 0.1f);

		Assert.True(smoke != null);
		Host.StepSeconds(0.2f);
		Assert.True(smoke == null);
	}
}
