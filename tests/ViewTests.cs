/*
 * The letterbox camera, the scrolling backgrounds, the sound of a power-up coming into
 * view, the touch test buttons, the touch-trigger panel and the touch example, then the rules they
 * rest on.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ViewTests : GameTest
{
	/// <summary>A finger put down on world point (x, y) of the 1080x1920 screen for one frame, then lifted.</summary>
	void Tap(float x, float y)
	{
		// The world origin sits at the centre of the 1080x1920 screen, so a world point becomes a
		// touch point by adding half the width and half the height: world (-470, 500) is touched
		// at (70, 1460). Two frames after the release give the lift time to be seen before the
		// caller asserts.
		Run($"touch 1 {x + 540} {y + 960}", "frames 1", "release 1", "frames 2");
	}

	static Rect CameraRect => Find<Camera>("Main Camera").rect;

	/// <summary>
	/// Each side is compared to three decimal places, so a rect from float division can still match
	/// its exact fractions.
	/// </summary>
	static void AssertRect(Rect r, float x, float y, float w, float h)
	{
		Assert.Equal(x, r.x, 3);
		Assert.Equal(y, r.y, 3);
		Assert.Equal(w, r.width, 3);
		Assert.Equal(h, r.height, 3);
	}

	/// <summary>
	/// Visibility here means the SpriteRenderer's enabled flag, not the object's active state.
	/// TextShown checks the same flag on the Text.
	/// </summary>
	static bool Shown(string name) => Find<SpriteRenderer>(name).enabled;

	static bool TextShown(string name) => Find<Text>(name).enabled;

	// ---- one test each ----

	[Fact]
	public void Letterbox_camera_refits_the_play_area_60_frames_after_a_screen_change()
	{
		Load("Stage");
		Run("frames 1", "screen 1600 1200", "frames 59");
		// On the 59th frame the rect still fits the 1080-wide screen. The height is 1080 * 1.5 =
		// 1620, which is 0.84375 of 1920, leaving a (1 - 0.84375) / 2 = 0.078125 bar at the top
		// and at the bottom.
		AssertRect(CameraRect, 0f, 0.078125f, 1f, 0.84375f);
		Run("frames 1");
		// One frame later it fits 1600x1200. The width is 1200 * 2 / 3 = 800, which is half the
		// screen, centred at x = 0.25.
		AssertRect(CameraRect, 0.25f, 0f, 0.5f, 1f);
	}

	[Fact]
	public void Menu_background_scrolls_down_with_its_copy_a_height_above()
	{
		Load("MainMenu");
		Frames(10);
		Vector3 bg = Find("Background").transform.position;
		Vector3 copy = Find("Background_clone").transform.position;
		Assert.Equal(-10f, bg.y, 3);
		// The copy must stay exactly one screen height (1920) above the background, so the two
		// tile the view with no gap.
		Assert.Equal(bg.y + 1920f, copy.y, 3);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void A_power_up_plays_its_sound_when_it_comes_into_view_if_effects_are_on(bool sfx)
	{
		Configs.optionUseSFX = sfx;
		Load("Stage");
		Frames(1);
		// A clone of the EnemyRSS1 template is set up at (200, 300) with zero hit points. The next
		// frame must leave a Powerup clone whose AudioSource plays only when the effects option is
		// on.
		var enemy = ((GameObject)UnityEngine.Object.Instantiate(Find("EnemyRSS1"))).GetComponent<EnemyBase>();
		enemy.Create(200, 300, 270, true);
		enemy.hitPoint = 0;
		Frames(1);
		Assert.Equal(sfx, Find<AudioSource>("Powerup(Clone)").isPlaying);
	}

	[Fact]
	public void A_touch_on_the_cycle_button_lights_it_and_changes_the_weapon()
	{
		Load("Stage");
		Frames(1);
		int weapon = PlayerAct.weaponSlot[PlayerAct.weaponSlotIndex];
		Run("touch 1 70 1460", "frames 1"); // world (-470, 500)
		Assert.True(PlayerAct.onButton);
		// A pressed button is drawn at alpha 0.85 while the others stay at 0.5.
		Assert.Equal(0.85f, Find<SpriteRenderer>("ButtonCycleWeapon").color.a, 3);
		Assert.Equal(0.5f, Find<SpriteRenderer>("ButtonRaiseWeaponLv").color.a, 3);
		Assert.Equal(weapon + 1, PlayerAct.weaponSlot[PlayerAct.weaponSlotIndex]);
		Run("release 1", "frames 2");
		Assert.False(PlayerAct.onButton);
		Assert.Equal(0.5f, Find<SpriteRenderer>("ButtonCycleWeapon").color.a, 3);
	}

	[Fact]
	public void The_resume_button_hides_at_start_and_once_shown_a_touch_resumes()
	{
		Load("Stage");
		Frames(1);
		Assert.False(Shown("ButtonResume"));
		Assert.False(TextShown("TextResume"));
		Run("call Show ButtonResume");
		// The pause flag is set after Show, so the touch below must be what clears it and hides
		// the button and its text again.
		State.paused = true;
		Assert.True(Shown("ButtonResume"));
		Assert.True(TextShown("TextResume"));
		// Screen point (540, 1060) is world (0, 100).
		Run("touch 1 540 1060", "frames 1");
		Assert.False(State.paused);
		Assert.False(Shown("ButtonResume"));
		Assert.False(TextShown("TextResume"));
	}

	[Fact]
	public void Touch_example_spawns_a_ball_at_each_touch_that_flies_off()
	{
		Load("InputExample");
		// Screen (540, 960) maps to world (0, 0) and (100, 200) maps to (-440, -760). One ball is
		// expected for each finger, in touch order.
		Run("touch 1 540 960", "touch 2 100 200", "frames 1");
		var balls = Host.FindAll("Ball(Clone)");
		Assert.Equal(2, balls.Count);
		Assert.Equal(new Vector2(0, 0), (Vector2)balls[0].transform.position);
		Assert.Equal(new Vector2(-440, -760), (Vector2)balls[1].transform.position);
		float z = balls[0].transform.position.z;
		Frames(1);
		// Each ball moves one unit along z per frame. Within 90 further frames, all of them must
		// be gone.
		Assert.Equal(z + 1, balls[0].transform.position.z, 3);
		Frames(90);
		Assert.Empty(Host.FindAll("Ball(Clone)"));
	}

	// ---- the rules they rest on ----

	/// <summary>Where a camera-space point lands in normalized device coordinates under m.</summary>
	static Vector2 Ndc(Matrix4x4 m, Vector3 p)
	{
		// This is the fourth row of the matrix applied to (p, 1). For an orthographic projection w
		// is 1, and for a perspective one it carries the divide.
		float w = m.m30 * p.x + m.m31 * p.y + m.m32 * p.z + m.m33;
		return new Vector2((m.m00 * p.x + m.m01 * p.y + m.m02 * p.z + m.m03) / w, (m.m10 * p.x + m.m11 * p.y + m.m12 * p.z + m.m13) / w);
	}

	[Theory]
	[InlineData(0.25f, 0f, 0.5f, 1f, 0.25f, 0f, 0.5f, 1f)]
	[InlineData(-0.2f, 0.1f, 0.6f, 0.5f, 0f, 0.1f, 0.4f, 0.5f)]
	[InlineData(0.7f, -0.5f, 0.6f, 1f, 0.7f, 0f, 0.3f, 0.5f)]
	public void Scissor_clips_the_rect_to_the_screen_and_cuts_the_full_view_without_squeezing(
		float x, float y, float w, float h, float cx, float cy, float cw, float ch)
	{
		Load("InputExample");
		Camera cam = Find<Camera>("Main Camera");
		Matrix4x4 full = cam.projectionMatrix;
		Scissor.SetScissorRect(cam, new Rect(x, y, w, h));
		// The second identical call must give the same rect and projection as one call, since the
		// check below compares against the matrix taken before both calls.
		Scissor.SetScissorRect(cam, new Rect(x, y, w, h));
		AssertRect(cam.rect, cx, cy, cw, ch);
		// A point keeps its place on the screen: its spot in the full view, seen through the rect.
		foreach (Vector3 p in new[] { new Vector3(0, 0, -10), new Vector3(3, -2, -10), new Vector3(-40, 25, -50) })
		{
			Vector2 before = Ndc(full, p), after = Ndc(cam.projectionMatrix, p);
			// The full-view NDC is turned into a 0..1 screen fraction, shifted by the clipped
			// origin, scaled by the clipped size, and turned back into NDC. With cx = 0.25 and cw
			// = 0.5, a centred point (0) becomes 0.5, then (0.5 - 0.25) / 0.5 = 0.5, then 0, so it
			// is still in the middle.
			Assert.Equal(((before.x + 1) / 2 - cx) / cw * 2 - 1, after.x, 3);
			Assert.Equal(((before.y + 1) / 2 - cy) / ch * 2 - 1, after.y, 3);
		}
	}

	/// <summary>
	/// The area keeps a 2:3 shape. A screen wider than 2:3 is pillarboxed: at 1920x1080 the width
	/// is 720, which is 0.375 of the screen, at x = 0.3125. A taller screen is letterboxed: at
	/// 1200x2400 the height is 1800, which is 0.75 of the screen, at y = 0.125.
	/// </summary>
	[Theory]
	[InlineData(1600, 1200, 0.25f, 0f, 0.5f, 1f)]
	[InlineData(1920, 1080, 0.3125f, 0f, 0.375f, 1f)]
	[InlineData(800, 1200, 0f, 0f, 1f, 1f)]
	[InlineData(1200, 2400, 0f, 0.125f, 1f, 0.75f)]
	public void Camera_fits_the_800x1200_area_letterboxed_on_wide_and_tall_screens(int sw, int sh, float x, float y, float w, float h)
	{
		Run($"screen {sw} {sh}");
		Load("Stage");
		Frames(1);
		AssertRect(CameraRect, x, y, w, h);
	}

	[Theory]
	[InlineData("MainMenu", "Background")]
	[InlineData("Stage", "Terrain")]
	public void Background_and_its_copy_stay_a_height_apart_through_the_wrap(string scene, string name)
	{
		Load(scene);
		Frames(1);
		// The two scenes use different scroller components, so the speed is raised on whichever
		// one the scene has. This forces wraps within 60 frames.
		if (scene == "MainMenu") Find<SeamlessVertical>(name).speed = 100;
		else Find<SeamlessVerticalMulti>(name).speed = 100;
		Transform bg = Find(name).transform, copy = Find(name + "_clone").transform;
		int bgWraps = 0, copyWraps = 0;
		for (int i = 0; i < 60; i++)
		{
			float bgY = bg.position.y, copyY = copy.position.y;
			Frames(1);
			// A rise in y while scrolling down can only come from a wrap back to the top.
			if (bg.position.y > bgY) bgWraps++;
			if (copy.position.y > copyY) copyWraps++;
			Assert.Equal(1920f, Math.Abs(copy.position.y - bg.position.y), 2);
			// The range allows the 1920 spacing plus up to 100 units of travel past the bottom in
			// one frame at speed 100.
			Assert.InRange(bg.position.y, -2020f, 1920f);
		}
		Assert.True(bgWraps >= 1 && copyWraps >= 1);
	}

	[Fact]
	public void Cycling_fades_the_terrain_to_black_swaps_to_the_next_sprite_in_turn_and_holds_while_paused()
	{
		Load("Stage");
		Frames(1);
		var terrain = Find<SeamlessVerticalMulti>("Terrain");
		SpriteRenderer sp = Find<SpriteRenderer>("Terrain"), copy = Find<SpriteRenderer>("Terrain_clone");
		// The expected order wraps back to Terrain_0 after Terrain_2.
		foreach (string next in new[] { "Terrain_1", "Terrain_2", "Terrain_0" })
		{
			string was = sp.sprite.name;
			terrain.CycleBackground();
			Frames(25);
			// At 25 frames the fade is halfway (red at 0.5) and the old sprite is still shown. At
			// 50 frames the colour is black and both copies carry the new sprite. By 100 frames
			// both are white again.
			Assert.Equal(0.5f, sp.color.r, 2);
			Assert.Equal(was, sp.sprite.name);
			Frames(25);
			Assert.Equal(Color.black, sp.color);
			Assert.Equal(next, sp.sprite.name);
			Assert.Equal(next, copy.sprite.name);
			Frames(50);
			Assert.Equal(Color.white, sp.color);
			Assert.Equal(Color.white, copy.color);
		}
		terrain.CycleBackground();
		Frames(10);
		Color dim = sp.color;
		// A fade caught partway must keep its colour for as long as the game is paused.
		State.paused = true;
		Frames(30);
		Assert.Equal(dim, sp.color);
	}

	[Fact]
	public void Touch_test_buttons_wrap_the_weapon_past_7_to_0_and_keep_the_level_at_0_or_more()
	{
		Load("Stage");
		Frames(1);
		var player = Find<PlayerAct>("Player");
		PlayerAct.weaponSlot[PlayerAct.weaponSlotIndex] = 7;
		// World y 500 is the weapon cycle button, 350 raises the level and 200 lowers it. Weapon 7
		// wraps to 0, and lowering at level 0 stays at 0.
		Tap(-470, 500);
		Assert.Equal(0, PlayerAct.weaponSlot[PlayerAct.weaponSlotIndex]);
		player.playerWeaponLevel = 0;
		Tap(-470, 200);
		Assert.Equal(0, player.playerWeaponLevel);
		Tap(-470, 350);
		Tap(-470, 350);
		Assert.Equal(2, player.playerWeaponLevel);
		Tap(-470, 200);
		Assert.Equal(1, player.playerWeaponLevel);
	}

	[Fact]
	public void Panel_starts_hidden_untouchable_and_once_shown_restart_reloads_the_stage()
	{
		Load("Stage");
		Frames(1);
		foreach (string name in new[] { "MenuPlane", "PauseSprite", "GameoverSprite", "ButtonResume", "ButtonRestart", "ButtonContinue" })
			Assert.False(Shown(name), name);
		foreach (string name in new[] { "TextResume", "TextRestart", "TextContinue" })
			Assert.False(TextShown(name), name);
		// Run returns the command output. While the restart button is hidden, a touch on its spot
		// (world (0, 50)) must not reload anything.
		Assert.DoesNotContain("loaded", Run("touch 1 540 910", "frames 2", "release 1", "frames 1"));
		Find<ButtonRestart>("ButtonRestart").Show();
		Assert.True(Shown("ButtonRestart"));
		Assert.True(TextShown("TextRestart"));
		Assert.Contains("loaded Stage", Run("touch 1 540 910", "frames 1"));
	}

	[Fact]
	public void Panel_continue_once_shown_refills_the_ship_and_resumes()
	{
		Load("Stage");
		Frames(1);
		Find<ButtonPlayContinue>("ButtonContinue").Show();
		Assert.True(Shown("ButtonContinue"));
		Assert.True(Shown("GameoverSprite"));
		Assert.True(TextShown("TextContinue"));
		PlayerAct.hitPoint = 10;
		State.paused = true;
		// Screen (540, 760) is world (0, -200), where the continue button is. It must clear the
		// pause, refill the hit points from 10 to the limit and write the new value into
		// TextLifeValue.
		Run("touch 1 540 760", "frames 1");
		Assert.False(State.paused);
		Assert.Equal(PlayerAct.hitPointLimit, PlayerAct.hitPoint);
		Assert.Equal(((int)PlayerAct.hitPointLimit).ToString(), Find<Text>("TextLifeValue").text);
		Assert.False(Shown("ButtonContinue"));
		Assert.False(Shown("GameoverSprite"));
		Assert.False(TextShown("TextContinue"));
	}

	[Fact]
	public void Panel_continue_takes_a_new_tap_after_a_death_while_steering()
	{
		Load("Stage");
		Frames(125);
		// Finger 1 is held at world (0, -512), and the beam is launched at that same point with
		// five hit points left, so the ship dies while the finger is still down.
		Run("touch 1 540 448", "frames 1");
		PlayerAct.hitPoint = 5;
		GameObject.Instantiate(Find("EnemyBeam1")).GetComponent<BulletBase>().Activate(0, -512, 270);
		Frames(110);
		Assert.True(State.paused);
		Find<ButtonPlayContinue>("ButtonContinue").Show();
		// Finger 1 is lifted first, and a separate finger 2 then taps continue. The resume must
		// come from that new touch, and the player sprite must be shown again.
		Run("release 1", "frames 1", "touch 2 540 760", "frames 1");
		Assert.False(State.paused);
		Assert.Equal(PlayerAct.hitPointLimit, PlayerAct.hitPoint);
		Assert.True(Shown("Player"));
	}
}
