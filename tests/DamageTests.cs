using System.Linq;
using UnityEngine;
using Xunit;

// Something the minigun can hit (as a zombie's body part would): it adds up the damage sent to it.
public class ShotTarget : MonoBehaviour
{
	public float taken;
	void ApplyDamage(float damage) { taken += damage; }
}

// J12: the player hurt, healed and killed; J16: the mountable minigun.
public class DamageTests
{
	static playerDamageRecevier Pdr { get { return playerDamageRecevier.pdr; } }
	static GUITexture Blood { get { return bloodyScreen.bscr.bloodyGUI; } }

	static barbwire Wire(Transform root, float z, float length)
	{
		barbwire wire = World.Trigger<barbwire>("barbwire", root, new Vector3(0, 1, z), new Vector3(4, 2, length));
		wire.minDamage = 30;
		wire.maxDamage = 31;
		return wire;
	}

	[Fact]
	public void BarbedWireHurtsToDeathAndTheDeathMenuLoadsTheLastSave()
	{
		PlayerLevel.Start(RuntimePlatform.WindowsPlayer, root => Wire(root, 10, 14));
		GUITexture bar = healthBarIcon.hb.guiTextureObjectFor;
		Assert.Equal(128, bar.pixelInset.width);
		Assert.False(Blood.enabled);

		// Walking into the wire: 30 points a half second, the blood flashes, the bar shortens.
		Host.SetAxis("Vertical", 1);
		for (int i = 0; i < 100 && Pdr.hitPoints == 100; i++) Host.Step();
		Assert.Equal(70, Pdr.hitPoints);
		Assert.True(Blood.enabled);
		Assert.Equal(89, bar.pixelInset.width);
		for (int i = 0; i < 200 && Pdr.hitPoints > 0; i++) Host.Step();
		Assert.Equal(0, Pdr.hitPoints);

		// Dead: the walk and the weapons stop, the blood stays, the death camera comes.
		Host.Step();
		Vector3 p = FPSWalkerTouch.fw.transform.position;
		Host.StepSeconds(0.5f);
		Assert.Equal(p, FPSWalkerTouch.fw.transform.position);
		Assert.False(weaponManager.wm.gameObject.activeInHierarchy);
		Assert.Single(World.All<deathCamera>(), c => c.transform.root == PlayerLevel.root);
		Host.StepSeconds(3);
		Assert.True(Blood.enabled);
		Assert.Equal(0, bar.pixelInset.width);

		// The death menu: paused, its first button now loads the game; it reloads this level.
		Assert.Equal(0, Time.timeScale);
		GUITexture load = ingameMenu.im.allGUI[0];
		Assert.True(load.enabled);
		Assert.Equal("loadGame_en", load.texture.name);
		World.ClickOn("continueIngame");
		Assert.Equal(2, PlayerPrefs.GetInt("levelToLoadData"));
		Assert.Equal("level2", Application.loadedLevelName);
		Assert.Equal(100, Pdr.hitPoints);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void AHealthPackHealsUpToTheMaximumAndGodModeTakesNoPoints()
	{
		Renderer pack = null;
		PlayerLevel.Start(RuntimePlatform.WindowsPlayer, root =>
		{
			Wire(root, 3.5f, 1);
			Wire(root, 17, 6);
			pack = World.HealthPack(root, new Vector3(0, 1.7f, 10), new Vector3(2, 3, 2)).entityObject.renderer;
		});

		// One tick of the short wire, then the pack (50) fills up to 100 only.
		Host.SetAxis("Vertical", 1);
		Host.StepSeconds(1.5f);
		Assert.Equal(70, Pdr.hitPoints);
		Host.StepSeconds(1.5f);
		Host.SetAxis("Vertical", 0);
		Assert.Equal(100, Pdr.hitPoints);
		Assert.False(pack.enabled);

		// In god mode the long wire hurts (the blood flashes, then fades) but takes no points.
		Pdr.godMode = true;
		Host.SetAxis("Vertical", 1);
		Host.StepSeconds(1.5f);
		Host.SetAxis("Vertical", 0);
		Assert.Equal(100, Pdr.hitPoints);
		Assert.True(Blood.enabled);
		Host.StepSeconds(1.5f);
		Assert.False(Blood.enabled);
		Assert.Empty(Host.errors);
	}

	/// The minigun 12 m ahead (its root aims, with the mount trigger, the seat, the barrel and four
	/// fire points), a target 20 m from it 30 degrees to the right, the use and weapon icons, and
	/// a saved game in which the player holds the cz75 (slot 5).
	static void Minigun(Transform root)
	{
		World.SavedWeapons(5, 5);
		World.Add<useIcon>("useIcon", root, typeof(GUITexture));
		World.Icon(root);
		Transform gun = World.Empty("minigun", root, new Vector3(0, 1.5f, 12));
		gun.gameObject.AddComponent<mouseOrbit>();
		sentryGunTrigger mount = World.Trigger<sentryGunTrigger>("mount", gun, gun.position, new Vector3(6, 3, 6));
		mount.objectRoot = gun.gameObject;
		mount.playerTransform = root.Find("player");
		mount.playerRightPoint = World.Empty("seat", gun, new Vector3(0, -0.5f, -1.5f));
		sentryGunFire fire = World.Add<sentryGunFire>("barrel", gun, typeof(BoxCollider), typeof(AudioSource));
		fire.transform.localPosition = new Vector3(0, 0, 0.5f);
		fire.firePoint = gun;
		fire.muzzleFlash = World.Add<MeshRenderer>("muzzleFlash", gun).gameObject;
		fire.startFirePoints = new GameObject[4];
		for (int i = 0; i < 4; i++) fire.startFirePoints[i] = World.Empty("firePoint" + i, gun, new Vector3(i % 2 * 0.2f - 0.1f, i / 2 * 0.2f - 0.1f, 0.6f)).gameObject;
		fire.fireSound = World.Clip("minigun");
		fire.outAmmo = World.Clip("empty");
		World.Add<ShotTarget>("target", root, typeof(BoxCollider), typeof(MeshRenderer)).transform.position = gun.position + new Vector3(10, 0, 17.32f);
		root.Find("target").GetComponent<BoxCollider>().size = Vector3.one * 3;
	}

	static string Shown(params GUITexture[] digits) { return string.Concat(digits.Where(d => d.texture.name != "digit11").Select(d => d.texture.name.Substring(5))); }

	[Fact]
	public void TheMinigunMountsAimsFiresAndIsLeft()
	{
		PlayerLevel.Start(RuntimePlatform.Android, Minigun);
		Transform player = FPSWalkerTouch.fw.transform, gun = PlayerLevel.root.Find("minigun");
		weaponManager wm = weaponManager.wm;
		GUITexture icon = useIcon.ui.guiTextureObject, crossHair = crossHairPosition.chp.guiCrossHair;
		Assert.True(wm.weapons[5].activeInHierarchy);
		Assert.True(crossHair.enabled);

		// Up to the gun: the use icon shows; a touch on it seats the player and hides the
		// crosshair and the weapons.
		World.Drag(0, 200, 200, 0, 60, 110);
		Assert.True(icon.enabled);
		World.Tap(icon);
		Host.Step(2);
		Assert.Equal(new Vector3(0, 1, 10.5f), player.position);
		Assert.False(icon.enabled);
		Assert.False(crossHair.enabled);
		Assert.True(wm.weapons[0].activeInHierarchy);
		Assert.False(wm.weapons[5].activeInHierarchy);

		// A drag on the right half turns the gun 0.6 degrees a pixel.
		World.Drag(1, 900, 400, 50, 0);
		Assert.InRange(gun.eulerAngles.y, 29.9f, 30.1f);

		// Holding the fire button fires along the barrel at the target; the HUD counts the ammo.
		sentryGunFire fire = gun.GetComponentInChildren(typeof(sentryGunFire)) as sentryGunFire;
		hudWeaponsNumbers hud = hudWeaponsNumbers.hwn;
		World.Finger(2, 1132, 132, TouchPhase.Began);
		World.Finger(2, 1132, 132, TouchPhase.Stationary, frames: 25);
		World.Finger(2, 1132, 132, TouchPhase.Ended);
		Host.Step();
		int shots = 500 - fire.bulletsLeft;
		Assert.InRange(shots, 9, 11);
		Assert.Equal(shots * fire.damage, World.Find<ShotTarget>("target").taken);
		Assert.Equal(fire.bulletsLeft.ToString(), Shown(hud.number5, hud.number1, hud.number2));
		Assert.Equal("3", Shown(hud.number6, hud.number3, hud.number4));
		Host.Step(10);
		Assert.Equal(500 - shots, fire.bulletsLeft);

		// Walking off the seat leaves the gun: crosshair and weapon back, drags no longer aim it.
		World.Drag(0, 200, 200, 0, -60, 50);
		Host.Step(2);
		Assert.True(crossHair.enabled);
		Assert.True(wm.weapons[5].activeInHierarchy);
		Assert.False(wm.weapons[0].activeInHierarchy);
		World.Drag(1, 900, 400, 50, 0);
		Assert.InRange(gun.eulerAngles.y, 29.9f, 30.1f);
		Assert.Empty(Host.errors);

		// The target's material has no texture: its hits take the default effect.
		Assert.Equal(shots, World.Clones("concrete").Length);
		Assert.All(World.Clones("concrete"), e => Assert.Same(World.Find<ShotTarget>("target").transform, e.transform.parent));

		// On PC: Use mounts, the mouse aims, Fire1 fires; a gun of 4-round clips swaps in its spares.
		PlayerLevel.Start(RuntimePlatform.WindowsPlayer, r => { Minigun(r); ((sentryGunFire)r.GetComponentInChildren(typeof(sentryGunFire))).bulletsPerClip = 4; });
		gun = PlayerLevel.root.Find("minigun");
		fire = (sentryGunFire)gun.GetComponentInChildren(typeof(sentryGunFire));
		Host.SetAxis("Vertical", 1);
		Host.StepSeconds(2.3f);
		Host.SetAxis("Vertical", 0);
		World.Press("Use", 0);
		Host.SetAxis("Mouse X", 1);
		Host.Step(5);
		Host.SetAxis("Mouse X", 0);
		Assert.InRange(gun.eulerAngles.y, 29.9f, 30.1f);
		Host.SetButton("Fire1", true);
		Host.StepSeconds(0.5f);
		Host.SetButton("Fire1", false);
		Assert.InRange(World.Find<ShotTarget>("target").taken, 45, 55);
		Assert.Equal(1, fire.clips);
		Assert.Empty(Host.errors);
	}
}
