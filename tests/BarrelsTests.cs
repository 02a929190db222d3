/*
 * Plays the Barrels level with readings from the test's connector: attention burns the selected
 * barrel through sparks, fire and explosion to a new barrel and a best burn time, meditation with
 * Float raises a sphere whose height, times and hum are tracked, and push and pull move the
 * barrel.
 */
using UnityEngine;
using Xunit;

public class BarrelsTests
{
	[Fact]
	public void AttentionBurnsTheBarrelUntilItExplodesAndANewOneComes()
	{
		using var game = new Game("Barrels");
		var player = Game.Get<Attributes>("Player");
		var controller = Game.Get<GameController>("Game Controller");
		GameObject first = player.selectedObject;
		// Full attention and no poor signal; Attributes reports attention for any weapon but
		// Levitation.
		game.Reading(0, 100, 0);
		game.Run(3);
		Assert.True(Game.Get<ParticleEmitter>("Sparks(Clone)").emitted > 0);
		Assert.Equal("sparks", first.rigidbody.audio.clip.name);
		Assert.Null(GameObject.Find("Fire(Clone)"));
		// No fire yet at 3 s, fire by 11.5 s and an explosion by 15.5 s, which bounds the best
		// burn time to 10 to 16 s.
		game.Run(8.5f);
		Assert.NotNull(GameObject.Find("Fire(Clone)"));
		Assert.Equal("fire", first.rigidbody.audio.clip.name);
		game.Run(4);
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		// A destroyed GameObject converts to false through Unity's bool operator, so this checks
		// that the first barrel is gone.
		Assert.False(first);
		Assert.True(player.selectedObject);
		Assert.InRange(controller.bestBurnTime, 10, 16);
		Assert.Contains(controller.bestBurnTime.ToString("f") + "s", game.Texts);
	}

	[Fact]
	public void ABarrelWithoutFireOrExplosionCoolsDownAndIsDestroyedOnce()
	{
		using var game = new Game("Barrels");
		var controller = Game.Get<GameController>("Game Controller");
		GameObject first = Game.Get<Attributes>("Player").selectedObject;
		var burnable = (Burnable)first.GetComponent(typeof(Burnable));
		// Without fire or explosion prefabs the barrel takes the cool-down path named in the test.
		burnable.fire = burnable.explosion = null;
		Game.Get<FramerateLimiter>("Framerate Limiter").frameRate = 20;
		game.Reading(0, 100, 0);
		game.Run(10.3f);
		Assert.True(burnable.onFire);
		// Zero attention for 11 s lets the burning barrel cool until it is no longer on fire.
		game.Reading(0, 0, 0);
		game.Run(11);
		Assert.False(burnable.onFire);
		game.Reading(0, 100, 0);
		game.Run(10);
		Assert.False(first);
		Assert.True(Game.Get<Attributes>("Player").selectedObject);
		// Expected between 20 and 31 s, across both spells of full attention of about 10 s each.
		Assert.InRange(controller.bestBurnTime, 20, 31);
	}

	[Fact]
	public void MeditationFloatsTheSphereAndItsTimesHeightsAndHumFollow()
	{
		using var game = new Game("Barrels");
		var controller = Game.Get<GameController>("Game Controller");
		game.Reading(0, 0, 100);
		// Float switches to Levitation, so Attributes reads meditation, here 100.
		game.Press("Float");
		game.Run(6);
		GameObject sphere = Game.Get<Attributes>("Player").selectedObject;
		Assert.Equal("Sphere(Clone)", sphere.name);
		float height = sphere.transform.position.y;
		Assert.True(controller.bestFloatHeight > 1);
		Assert.True(controller.bestFloatTime > 3);
		Assert.Equal(height, controller.currentFloatHeight);
		Assert.Contains(height.ToString("f") + "m", game.Texts);
		// The hum follows the height less 0.05, clamped to 0..2; at 1.25 m the volume is 1.2.
		Assert.Equal(Mathf.Clamp(height - 0.05f, 0, 2), sphere.rigidbody.audio.volume, 3);
		float best = controller.bestFloatTime;
		game.Reading(0, 0, 0);
		game.Run(5);
		Assert.Equal(0, sphere.transform.position.y);
		Assert.Equal(0, controller.currentTime);
		Assert.True(controller.bestFloatTime >= best);
		Assert.Equal(0, sphere.rigidbody.audio.volume);
	}

	[Fact]
	public void ForceMeterAndThermometerFillWithTheESenseInItsColourAndShowTheHeadsetsState()
	{
		using var game = new Game("Barrels");
		Assert.Contains("headset off head", game.Texts);
		game.Reading(0, 0, 0);
		game.Run(0.1f);
		Assert.Contains("looking for eSense", game.Texts);
		game.Reading(0, 80, 20);
		game.Run(6);
		Assert.Equal(0.8f * 560, game.Drawn("meter bar")[0].rect.Value.width, 0);
		var filler = Game.Get<GUITexture>("Thermometer Filler");
		var thermometer = Game.Get<HeadsetThermometer>("Thermometer");
		// 0.7 of the 900-unit height scaled by 640/1024 is 393.75; the filler must pass 90% of
		// that, about 354.
		Assert.True(filler.pixelInset.height > 0.7f * 900 * 640 / 1024 * 0.9f);
		Assert.Equal(thermometer.attentionColor, filler.color);
		game.Press("Float");
		game.Run(0.5f);
		Assert.Contains("meditation label", game.Texts);
		Assert.Equal(thermometer.meditationColor, filler.color);
		game.Unplug();
		game.Run(0.1f);
		Assert.Contains("no headset", game.Texts);
	}

	[Fact]
	public void PushMovesTheSelectedObjectAwayFromThePlayerAndPullBringsItBack()
	{
		using var game = new Game("Barrels");
		var weapons = Game.Get<WeaponController>("Player");
		GameObject barrel = Game.Get<Attributes>("Player").selectedObject;
		game.Reading(0, 90, 0);
		weapons.activeWeapon = WeaponController.Weapons.Push;
		game.Run(3);
		Assert.True(barrel.transform.position.z > 8);
		Assert.True(barrel.rigidbody.velocity.z > 0);
		weapons.activeWeapon = WeaponController.Weapons.Pull;
		game.Run(5);
		Assert.True(barrel.rigidbody.velocity.z < 0);
	}
}
