/*
 * Checks looping visual effects at fixed frame rates: text alpha fades, colour and scale pulses,
 * UV-offset frame animations, the crowd's idle and cheer, the projected shadow's frame choice, and
 * the welder's burst cycle. Times gives each fade the same delays and durations by reflection.
 * checkFrames gives how far to advance before each check.
 */
using UnityEngine;
using Xunit;

namespace Generator.Tests
{
	public class EffectsTests
	{
		/// <summary>
		/// The renderer's material serves as the UV or projector target the tests read back.
		/// </summary>
		static Material NewMaterial(GameObject go)
		{
			return go.AddComponent<MeshRenderer>().material;
		}

		// Legs of 0.5 s after a 0.25 s delay at 8 frames a second: the first leg ends on frame 7, the next one is
		// asked for on frame 8 and runs frames 9-13, and so on, so frames 8, 10, 14, 20 and 26 show from, a quarter
		// of the way up, to, from, to.
		static readonly int[] checkFrames = { 8, 2, 4, 6, 6 };

		/// <summary>
		/// Every delay is set to 0.25 s and every duration to 0.5 s, at 8 frames a second.
		/// </summary>
		static void Times<T>(T fade) where T : Component
		{
			Engine.DeltaTime = 0.125f;
			foreach (string name in new[] { "durationFrom", "durationTo", "delayFrom", "delayTo" })
				typeof(T).GetField(name).SetValue(fade, name.StartsWith("delay") ? 0.25f : 0.5f);
		}

		[Fact]
		public void FadeInOutLoopsTheTextAlphaBetweenItsColours()
		{
			Engine.Reset();
			FadeInOut fade = new GameObject("blink").AddComponent<FadeInOut>();
			fade.fromColor = new Color(1, 1, 1, 0.25f);
			fade.toColor = new Color(1, 1, 1, 1);
			Times(fade);
			// A quarter of the way from 0.25 to 1 is 0.25 + 0.25 × 0.75 = 0.4375.
			float[] alphas = { 0.25f, 0.4375f, 1f, 0.25f, 1f };
			for (int i = 0; i < alphas.Length; i++)
			{
				Engine.Frames(checkFrames[i]);
				Assert.Equal(alphas[i], fade.GetComponent<SpriteText>().color.a, 4);
			}
		}

		[Fact]
		public void FadePulseLoopsColourAndScaleAndSnapsBackWhenRemoved()
		{
			Engine.Reset();
			FadePulse pulse = new GameObject("pulse").AddComponent<FadePulse>();
			SpriteRoot sprite = UiScene.Add<SpriteRoot>("sprite", pulse);
			pulse.fromColor = new Color(1, 0, 0, 0.25f);
			pulse.toColor = new Color(0, 1, 0, 1);
			pulse.toScale = 2f;
			Times(pulse);
			// A quarter of the way from (1, 0, 0, 0.25) to (0, 1, 0, 1) is (0.75, 0.25, 0,
			// 0.4375), and the scale is 1 + 0.25 × (2 − 1) = 1.25.
			Color quarter = new Color(0.75f, 0.25f, 0, 0.4375f);
			string[] shown = { pulse.fromColor + " 1", quarter + " 1.25", pulse.toColor + " 2", pulse.fromColor + " 1", pulse.toColor + " 2" };
			for (int i = 0; i < shown.Length; i++)
			{
				Engine.Frames(checkFrames[i]);
				Assert.Equal(shown[i], sprite.color + " " + pulse.transform.localScale.x);
			}
			Engine.Frames(2);
			// Twelve frames after the pulse component is destroyed, the sprite and scale must be
			// back at the from colour and 1.
			Object.Destroy(pulse);
			Engine.Frames(12);
			Assert.Equal(pulse.fromColor + " 1", sprite.color + " " + pulse.transform.localScale.x);
		}

		[Fact]
		public void AnimateUVShowsEachFrameForItsTimeAndLoops()
		{
			Engine.Reset();
			Engine.DeltaTime = 0.125f;
			AnimateUV uv = new GameObject("uv").AddComponent<AnimateUV>();
			uv.target = NewMaterial(uv.gameObject);
			uv.playOnStart = true;
			// At 0.125 s a frame the three frame times last 2, 4 and 2 frames, and the ninth frame
			// loops back to 0.1.
			uv.animations = new[] { new AnimateUVAnimation { frame = new[] { 0.1f, 0.2f, 0.3f }, frameTime = new[] { 0.25f, 0.5f, 0.25f } } };
			string shown = "";
			for (int i = 0; i < 9; i++)
			{
				Engine.Frame();
				shown += uv.target.GetTextureOffset("_MainTex").y + " ";
			}
			Assert.Equal("0.1 0.1 0.2 0.2 0.2 0.2 0.3 0.3 0.1 ", shown);
			uv.Play(1);
			Engine.Frames(2);
			Assert.Equal(0.2f, uv.target.GetTextureOffset("_MainTex").y);
		}

		[Fact]
		public void CrowdIdlesAtOnceAndCheersOnCall()
		{
			Engine.Reset();
			AnimateUVCrowd crowd = new GameObject("crowd").AddComponent<AnimateUVCrowd>();
			crowd.target = NewMaterial(crowd.gameObject);
			Engine.Frame();
			Assert.Equal(1f, crowd.target.GetTextureOffset("_MainTex").y);
			Engine.Run(0.26f);
			Assert.Equal(0.9f, crowd.target.GetTextureOffset("_MainTex").y);
			// Cheer and Idle are static, yet the offset of this instance changes at once without a
			// frame being run.
			AnimateUVCrowd.Cheer();
			Assert.Equal(0.5f, crowd.target.GetTextureOffset("_MainTex").y);
			Engine.Run(0.26f);
			Assert.Equal(0.4f, crowd.target.GetTextureOffset("_MainTex").y);
			AnimateUVCrowd.Idle();
			Assert.Equal(1f, crowd.target.GetTextureOffset("_MainTex").y);
		}

		[Theory]
		[InlineData(359f, 0, -3f)]
		public void ShadowPicksItsFrameAndOffsetFromTheParentsYaw(float yaw, int frame, float offset)
		{
			Engine.Reset();
			Transform truck = new GameObject("truck").transform;
			GameObject go = new GameObject("shadow");
			go.transform.rotation = Quaternion.Euler(60, 0, 0);
			go.AddComponent<Projector>().material = NewMaterial(go);
			ProjectedShadow shadow = go.AddComponent<ProjectedShadow>();
			shadow.parent = truck;
			for (int i = 0; i < shadow.textures.Length; i++)
				shadow.textures[i] = new Texture2D(1, 1);
			truck.rotation = Quaternion.Euler(0, yaw, 0);
			Engine.Frames(2);
			Assert.Equal(frame, shadow.currentFrame);
			Assert.Same(shadow.textures[frame], go.GetComponent<Projector>().material.GetTexture("_ShadowTex"));
			// Rotations are compared by angle within 0.1 degrees rather than exactly.
			Assert.InRange(Quaternion.Angle(go.transform.rotation, Quaternion.Euler(60, offset, 0)), 0f, 0.1f);
		}

		[Fact]
		public void WelderWeldsInFlickeringBurstsThenLiftsTheHelmetAndWeldsAgain()
		{
			Engine.Reset();
			Engine.DeltaTime = 0.05f;
			// A fixed seed makes the random burst lengths and total weld time the same on every
			// run.
			Random.seed = 7;
			UIGarageAnimation welder = new GameObject("welder").AddComponent<UIGarageAnimation>();
			GameObject go = welder.gameObject;
			welder.man = go.AddComponent<Animation>();
			foreach (string clip in new[] { "Weld", "Unweld", "HelmetUP", "HelmetDown" })
				welder.man.AddClip(new AnimationClip { length = 0.5f }, clip);
			welder.spark = go.AddComponent<ParticleEmitter>();
			welder.flare = go.AddComponent<LensFlare>();
			welder.light = go.AddComponent<Light>();
			welder.weldingSource = go.AddComponent<AudioSource>();
			Engine.Frame();
			Assert.True(welder.man.IsPlaying("Weld"));
			Engine.Run(0.6f);
			Assert.True(welder.welding);
			float began = welder.beganWelding, total = welder.totalWeldFor, unweld = 0, helmetUp = 0, helmetDown = 0, weldAgain = 0;
			Assert.InRange(total, 6, 12);
			bool blue = false, white = false, pause = false;
			// The loop ends when a new welding spell begins, or at 30 s so it cannot run forever.
			while (welder.beganWelding == began && Time.time < 30)
			{
				Engine.Frame();
				// Each of these lines records only the first time its clip is seen playing.
				unweld = unweld == 0 && welder.man.IsPlaying("Unweld") ? Time.time : unweld;
				helmetUp = helmetUp == 0 && welder.man.IsPlaying("HelmetUP") ? Time.time : helmetUp;
				helmetDown = helmetDown == 0 && welder.man.IsPlaying("HelmetDown") ? Time.time : helmetDown;
				weldAgain = weldAgain == 0 && helmetDown != 0 && welder.man.IsPlaying("Weld") ? Time.time : weldAgain;
				string state = welder.flare.brightness + " " + welder.light.intensity + " " + welder.spark.emit + " " + welder.weldingSource.isPlaying;
				if (!welder.welding)
					Assert.Equal("0 0.5 False False", state);
				else if (Time.time - welder.beganWeldFor >= 0.1f)
					Assert.Contains(state, new[] { "7 2 True True", "4 4 False True" });
				pause |= !welder.welding && unweld == 0;
				blue |= state == "7 2 True True";
				white |= state == "4 4 False True";
			}
			Assert.True(blue && white && pause);
			// Unweld starts within 0.15 s after the total weld time. The helmet goes up 0.5 s
			// later and comes down 1.5 to 3.5 s after that, welding resumes 1.5 s on, and a new
			// spell begins 0.5 s later.
			Assert.InRange(unweld - began, total, total + 0.15f);
			Assert.InRange(helmetUp - unweld, 0.45f, 0.55f);
			Assert.InRange(helmetDown - helmetUp, 1.45f, 3.55f);
			Assert.Equal(0.6f, welder.man["HelmetDown"].speed);
			Assert.InRange(weldAgain - helmetDown, 1.45f, 1.55f);
			Assert.InRange(welder.beganWelding - weldAgain, 0.45f, 0.55f);
		}
	}
}
