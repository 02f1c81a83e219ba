/*
 * Covers visual and platform helpers: the daily lighting selector and its colour grading, stencil
 * shadow volumes and the camera command buffer, the LUT grading's passes, UI slant and layout,
 * small animation behaviours, the input shield, asset loading, and the Android expansion-file
 * check. Many components are built on an inactive object, so private fields can be set before
 * Awake runs. Expansion-file tests steer the downloader through three environment variables and a
 * per-instance temp folder, and Dispose clears both so nothing carries into the next test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class EffectsTests : TestScene
    {
        /// <summary>
        /// Order matters: the first entry is the first preset, and decrementing from it wraps to
        /// the last.
        /// </summary>
        private static readonly string[] s_presets = { "Dawn", "Noon", "Dusk", "Night" };
        /// <summary>
        /// Each test instance gets its own folder, so leftover expansion files from another test
        /// cannot satisfy the check.
        /// </summary>
        private string m_obbFolder = Path.Combine(Path.GetTempPath(), "obb-" + Guid.NewGuid().ToString("N"));

        public EffectsTests()
        {
            // Clearing the static instance makes the next Instance call create a fresh
            // GameEventManager for this test.
            GameEventManager.s_instance = null;
        }

        public override void Dispose()
        {
            // Environment variables are process-wide, so they are unset here; the folder is
            // removed before base.Dispose runs.
            foreach (string setting in new[] { "GOOGLE_PLAY_ANDROID", "GOOGLE_PLAY_EXPANSION_PATH", "GOOGLE_PLAY_OBB_SOURCE" })
            {
                Environment.SetEnvironmentVariable(setting, null);
            }
            if (Directory.Exists(m_obbFolder))
            {
                Directory.Delete(m_obbFolder, true);
            }
            base.Dispose();
        }

        private static void Call(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        /// <summary>Adds the component to an inactive object, lets setup fill its fields, then activates it (Awake).</summary>
        private static T Build<T>(Action<T> setup) where T : Component
        {
            GameObject go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            T component = go.AddComponent<T>();
            setup(component);
            go.SetActive(true);
            return component;
        }

        private static LightingSelector MakeSelector()
        {
            // Resources.Load returns null for a missing preset, which would put a null into the
            // selector's list.
            List<LightingPreset> presets = s_presets.Select(n => Resources.Load<LightingPreset>("Lighting/" + n)).ToList();
            return Build<LightingSelector>(s => Set(s, "m_lightingSets", presets));
        }

        private static string Chosen(LightingSelector selector)
        {
            return Get<LightingPreset>(selector, "m_chosenLighting").name;
        }

        [Fact]
        public void LightingStartsWithTheFirstPresetAndGradesTheRunAndHangarCamerasAndDebugCycles()
        {
            Game game = GameScene.Build();
            Frames(1);
            // The listener is attached after the first frame, so the preset applied at startup is
            // not in the list.
            LightingSelector selector = game.LightingSelector;
            List<string> changes = new List<string>();
            selector.LightingChanged += preset => changes.Add(preset.name);
            LightingPreset dawn = Resources.Load<LightingPreset>("Lighting/Dawn");

            // Starting a run applies the preset's run fog, ambient light and LUT on the run
            // camera; the hangar uses the hangar fog and the Hangar LUT.
            HangarController.Instance.StartRun();
            Assert.Equal(dawn.RunFogDensity, RenderSettings.fogDensity);
            Assert.Equal("Dawn", game.RunCamera.GetComponent<ChromaticaStudio>().LookupTexture.name);
            Assert.Equal(dawn.AmbientLight, RenderSettings.ambientLight);
            game.SetState(Game.GameState.Hangar);
            Assert.Equal(dawn.HangarFogDensity, RenderSettings.fogDensity);
            Assert.Equal("Hangar", HangarController.Instance.Camera.GetComponent<ChromaticaStudio>().LookupTexture.name);

            // The two Dawn entries come from the run and hangar switches. Decrementing from Dawn
            // wraps to Night, incrementing returns to Dawn, and the daily setting stays at 0.
            selector.DecrementLighting();
            selector.IncrementLighting();
            Assert.Equal(new[] { "Dawn", "Dawn", "Night", "Dawn" }, changes);
            Assert.Equal(0, PlayerPrefs.GetInt("DailyLighting"));

            // Reset clears the stored day and the seen-preset flags.
            selector.Reset();
            Assert.False(PlayerPrefs.HasKey("Date"));
            Assert.False(PlayerPrefs.HasKey("Dawn"));
        }

        [Fact]
        public void LightingPicksAnUnseenPresetOnANewDayAndKeepsItThatDay()
        {
            // Day % 28 + 1 always lies in 1–28 and never equals today's day: day 28 gives 1, day 5
            // gives 6, day 31 gives 4.
            int otherDay = DateTime.Now.Day % 28 + 1;
            PlayerPrefs.SetInt("Date", otherDay);
            PlayerPrefs.SetInt("Dawn", 1);
            PlayerPrefs.SetInt("Noon", 1);
            // With Dawn and Noon marked seen, the new day picks Dusk or Night and marks it. A
            // second selector on the same day keeps that pick.
            string chosen = Chosen(MakeSelector());
            Assert.Contains(chosen, new[] { "Dusk", "Night" });
            Assert.Equal(1, PlayerPrefs.GetInt(chosen));
            Assert.Equal(chosen, Chosen(MakeSelector()));

            // When every preset has been seen, exactly one flag is set afterwards, so the others
            // are cleared when the new pick is made.
            foreach (string preset in s_presets)
            {
                PlayerPrefs.SetInt(preset, 1);
            }
            PlayerPrefs.SetInt("Date", otherDay);
            MakeSelector();
            Assert.Equal(1, s_presets.Sum(p => PlayerPrefs.GetInt(p)));
        }

        [Fact]
        public void StencilShadowsBuildVolumesAndTheCameraCommandBuffer()
        {
            Make<Light>("Sun");
            Camera camera = Make<Camera>("Main Camera");
            camera.gameObject.tag = "MainCamera";
            // The quad of four vertices and two triangles sits under the component, so the volume
            // is built from it when the object activates.
            StencilShadows shadows = Build<StencilShadows>(s =>
            {
                s.testShadowVolumes = true;
                Mesh quad = new Mesh();
                quad.vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(1, 1, 0) };
                quad.triangles = new[] { 0, 1, 2, 2, 1, 3 };
                Make<MeshFilter>("Rock", s.transform).mesh = quad;
            });
            Frames(2);

            // The single static volume has 8 vertices and 48 indices, 24 for each source triangle.
            // The camera gets one buffer after forward opaque: two draws of that volume, then a
            // blit.
            Mesh volume = shadows.GetComponent<ShadowVolume>().StaticShadowMeshes.Single();
            Assert.Equal(8, volume.vertices.Length);
            Assert.Equal(2 * 24, volume.triangles.Length);
            CommandBuffer buffer = camera.GetCommandBuffers(CameraEvent.AfterForwardOpaque).Single();
            Assert.Equal(new[] { "DrawMesh", "DrawMesh", "Blit" }, buffer.Commands.Select(c => c.Name));
            Assert.Same(volume, buffer.Commands[0].Mesh);
        }

        [Fact]
        public void StencilShadowsTakeTheVolumesOfTheNewlyActiveTileSet()
        {
            Make<Light>("Sun");
            Make<ShadowVolume>("Scene Volume");
            StencilShadows shadows = Make<StencilShadows>();
            Frames(1);
            // At start the component collects the scene's one ShadowVolume.
            Assert.Single(Get<List<ShadowVolume>>(shadows, "m_shadowVolumes"));

            TileSet set = new TileSet(TileManager.TileState.Active, new GameObject("Tiles"));
            Tile loaded = set.GetTile(1, 3);
            loaded.m_loaded = true;
            loaded.m_root = Make<ShadowVolume>("Tile").gameObject;
            loaded.m_root.GetComponent<ShadowVolume>().AddStaticMesh(new Mesh { vertices = new[] { Vector3.zero, Vector3.up, Vector3.right }, triangles = new[] { 0, 1, 2 } }, loaded.m_root.transform);
            set.GetTile(2, 3).m_root = Make<ShadowVolume>("Unloaded Tile").gameObject;
            // Activating the set replaces the list with volumes from loaded tiles only; the
            // unloaded tile's root is ignored even though it has a ShadowVolume.
            GameEventManager.Instance.ActivatePending(set);

            Assert.Equal(new[] { loaded.m_root.GetComponent<ShadowVolume>() }, Get<List<ShadowVolume>>(shadows, "m_shadowVolumes"));
            Assert.Single(loaded.m_root.GetComponent<ShadowVolume>().StaticShadowMeshes);   // built against the light
        }

        [Fact]
        public void ChromaticaPassesThroughWithoutShaderOrLutElseSetsTheMaterial()
        {
            ChromaticaStudio grading = Make<Camera>().gameObject.AddComponent<ChromaticaStudio>();
            // Without a shader or LUT, rendering passes straight through: no material is made and
            // the blit has no material.
            Call(grading, "OnRenderImage", null, null);
            Assert.Null(Get<Material>(grading, "m_Material"));
            Assert.Null(Graphics.LastBlit.Material);

            grading.Shader = Shader.Find("Hidden/Chromatica Studio");
            grading.Mode = LUTMode.Dual;
            grading.Blend = 0.5f;
            grading.DepthCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            Set(grading, "m_UpdateCurveOnStartup", true);
            // With a shader but no lookup texture, the material is set up with the blend and a
            // depth texture mode for the depth curve, yet the blit still goes out without it.
            Call(grading, "OnRenderImage", null, null);
            Assert.Equal(0.5f, grading.Material.GetFloat("_Blend"));
            Assert.Equal(DepthTextureMode.Depth, grading.Camera.depthTextureMode & DepthTextureMode.Depth);
            Assert.Null(grading.Material.GetTexture("_LookupTex"));

            Assert.Null(Graphics.LastBlit.Material);

            grading.LookupTexture = Resources.Load<Texture2D>("Lighting/LUT/Dawn");
            grading.Split = LUTSplit.Horizontal;
            grading.shaderRequiresManualsRGB = true;
            // The active colour space is global, so it is restored in finally even if the render
            // throws.
            ColorSpace colorSpace = QualitySettings.activeColorSpace;
            QualitySettings.activeColorSpace = ColorSpace.Linear;
            try
            {
                Call(grading, "OnRenderImage", null, null);
            }
            finally
            {
                QualitySettings.activeColorSpace = colorSpace;
            }
            // With a LUT, a horizontal split and manual sRGB in linear space, dual mode binds the
            // depth LUT and uses pass 10. The depth curve texture runs from 0 at its first pixel
            // to 1 at pixel 255; standard mode falls back to pass 1.
            Assert.Same(grading.LookupTexture, grading.Material.GetTexture("_LookupTexDepth"));
            Color[] curve = ((Texture2D)grading.Material.GetTexture("_DepthCurve")).GetPixels();
            Assert.Equal(new[] { 0f, 1f }, new[] { curve[0].r, curve[255].r });
            Assert.Equal(1 + 3 + 6, Graphics.LastBlit.Pass);
            grading.Mode = LUTMode.Standard;
            Call(grading, "OnRenderImage", null, null);
            Assert.Equal(1, Graphics.LastBlit.Pass);
        }

        [Fact]
        public void SlantMovesOneEdgeAndScramblerShearsItsOwnMaterial()
        {
            UISlant slant = Make<Image>().gameObject.AddComponent<UISlant>();
            List<UIVertex> quad = Enumerable.Range(0, 6).Select(i => new UIVertex { position = new Vector3(i, 0, 0) }).ToList();
            // Each call feeds the same six vertices (x 0–5) into a fresh helper, so the two
            // assertions compare the output for identical input before and after SetSlant.
            Func<List<UIVertex>> modify = () =>
            {
                VertexHelper helper = new VertexHelper();
                helper.AddUIVertexTriangleStream(quad);
                slant.ModifyMesh(helper);
                List<UIVertex> result = new List<UIVertex>();
                helper.GetUIVertexStream(result);
                return result;
            };
            Assert.Equal(new float[] { 0, 4, 5, 6, 4, 5 }, modify().Select(v => v.position.x));
            slant.SetSlant(1f, true);
            Assert.Equal(new float[] { 1, 1, 2, 3, 5, 6 }, modify().Select(v => v.position.x));

            Image first = Make<Image>();
            first.gameObject.AddComponent<UISlantScrambler>();
            Image second = Make<Image>();
            second.gameObject.AddComponent<UISlantScrambler>();
            Frames(1);
            // Each scrambler gets its own material instance. The first one's shear matrix maps
            // (0,2,0) to x 6.
            Assert.NotSame(first.material, second.material);
            Assert.Equal(6f, first.material.GetMatrix("_ShearWS").MultiplyPoint3x4(new Vector3(0, 2, 0)).x, 3);
        }

        [Fact]
        public void HorizontalLayoutPlacesChildrenAlongX()
        {
            PPUIHorizontalLayoutGroup group = Make<PPUIHorizontalLayoutGroup>();
            Set(group, "m_spacing", 5f);
            group.padding = new RectOffset(2, 2, 2, 2);
            List<RectTransform> children = new[] { 10f, 20f, 30f }.Select(width =>
            {
                RectTransform child = Make<Image>("Child", group.transform).rectTransform;
                child.sizeDelta = new Vector2(width, 8f);
                child.pivot = new Vector2(0.5f, 0.5f);
                return child;
            }).ToList();

            // Horizontal input and layout must run before the vertical pass, as a layout rebuild
            // would order them.
            group.CalculateLayoutInputHorizontal();
            group.SetLayoutHorizontal();
            group.CalculateLayoutInputVertical();
            group.SetLayoutVertical();

            // Padding 2 and spacing 5 with centred pivots put centres at 2+5=7, 2+10+5+10=27 and
            // 27+10+5+15=57. The preferred size is 2+10+5+20+5+30+2=74 wide and 2+8+2=12 tall, and
            // y -6 is 2 + 8/2 down from the top.
            Assert.Equal(new[] { 7f, 27f, 57f }, children.Select(c => c.anchoredPosition.x));
            Assert.All(children, c => Assert.Equal(-6f, c.anchoredPosition.y));
            Assert.Equal(new Vector2(74f, 12f), Get<Vector2>(group, "m_totalPreferredSize"));
        }

        [Fact]
        public void SmallBehavioursDoTheirWork()
        {
            Rotator rotator = Make<Rotator>();
            rotator.RotationPerSecond = new Vector3(0f, 90f, 0f);
            // 90°/s about Y over 30 frames of 1/30 s is a quarter turn, taking forward (0,0,1) to
            // x 1.
            Frames(30, 1f / 30f);
            Assert.Equal(1f, (rotator.transform.rotation * new Vector3(0f, 0f, 1f)).x, 2);

            Animator animator = Make<Animator>();
            animator.gameObject.AddComponent<camNoiseBlendScript>().blendTreeY = -0.5f;
            Frames(1);
            // The blend script copies blendTreeY into the animator's CamNoiseAmountY. The boost
            // sets animator speed 10 and NormalSpeed sets it back to 1.
            Assert.Equal(-0.5f, animator.GetFloat("CamNoiseAmountY"));
            NUFBoostAnimation boost = Make<NUFBoostAnimation>();
            boost.perspectiveLines = animator;
            Call(boost, "BoostSpeed");
            Assert.Equal(10f, animator.speed);
            Call(boost, "NormalSpeed");
            Assert.Equal(1f, animator.speed);

            Animation animation = Make<Animation>();
            animation.gameObject.AddComponent<AnimationTrigger>().PlayAnimation();
            Assert.True(animation.isPlaying);
            AnimationTriggerRandom random = animation.gameObject.AddComponent<AnimationTriggerRandom>();
            random.animations = new[] { "Spin" };
            random.PlayAnimation();
            Assert.True(animation.IsPlaying("Spin"));

            // The two UnityEvents add 1 and 10, so a total of 11 shows each fired exactly once.
            int calls = 0;
            AnimationEvent events = animation.gameObject.AddComponent<AnimationEvent>();
            UnityEvent one = new UnityEvent(), two = new UnityEvent();
            one.AddListener(() => calls += 1);
            two.AddListener(() => calls += 10);
            Set(events, "m_animationEvent", one);
            Set(events, "m_animationEventTwo", two);
            events.InvokeAnimationEvent();
            events.InvokeAnimationEventTwo();
            Assert.Equal(11, calls);
        }

        [Fact]
        public void InputShieldStartsDownAndGameEventManagerIsMadeOnce()
        {
            InputShield shield = Make<InputShield>();
            Assert.Same(shield, InputShield.Instance);
            Assert.False(shield.IsEnabled);
            shield.Enable();
            Assert.True(shield.IsEnabled);
            shield.Disable();
            Assert.False(shield.IsEnabled);

            GameEventManager events = GameEventManager.Instance;
            Assert.NotNull(events);
            Assert.Same(events, GameEventManager.Instance);
        }

        [Fact]
        public void AssetLoaderLoadsNowOrRaisesOnceWhenAllHaveLoaded()
        {
            // Load returns an entry for every requested path, with null for one that does not
            // exist.
            Dictionary<string, UnityEngine.Object> assets = AssetLoader.Load("Lighting/LUT/Dawn", "Lighting/LUT/Missing");
            Assert.NotNull(assets["Lighting/LUT/Dawn"]);
            Assert.Null(assets["Lighting/LUT/Missing"]);

            AssetLoader loader = Make<AssetLoader>();
            List<Dictionary<string, UnityEngine.Object>> raised = new List<Dictionary<string, UnityEngine.Object>>();
            // LoadAsync raises the event once, with every asset loaded; afterwards the loader
            // compares equal to null, which is how Unity reports a destroyed object.
            loader.AssetsLoadedEvent = (source, loaded) => raised.Add(loaded);
            loader.LoadAsync("Lighting/LUT/Noon", "Lighting/LUT/Night");
            Frames(5);
            Assert.Single(raised);
            Assert.All(raised[0].Values, Assert.NotNull);
            Assert.True(loader == null);
        }

        private OBBDownloader MakeDownloader(bool android, bool storage)
        {
            // Null unsets a variable. Both are set before Build activates the downloader, so they
            // are in place when its setup runs. The EventSystem lets the downloader select its
            // button.
            Environment.SetEnvironmentVariable("GOOGLE_PLAY_ANDROID", android ? "1" : null);
            Environment.SetEnvironmentVariable("GOOGLE_PLAY_EXPANSION_PATH", storage ? m_obbFolder : null);
            EventSystem.current = Make<EventSystem>();
            return Build<OBBDownloader>(d =>
            {
                d.InfoTitle = Make<Text>("Title");
                d.InfoText = Make<Text>("Text");
                d.InfoPanel = new GameObject("Info");
                d.DownloadButton = new GameObject("Download");
                d.SplashImage = new GameObject("Splash");
                d.StorageUnavailableTitle = "No storage";
                d.FileUnavailableTitle = "No file";
                d.InfoPanel.SetActive(false);
                d.DownloadButton.SetActive(false);
            });
        }

        [Fact]
        public void ExpansionFileCheckLoadsTheGameWhenNotOnAndroidOrWithTheFile()
        {
            // Off Android the game loads straight away; on Android with main.obb in the expansion
            // folder it loads too.
            MakeDownloader(false, false);
            Frames(2);
            Assert.NotNull(GameObject.Find("Game"));
            EngineHost.Reset();

            Directory.CreateDirectory(m_obbFolder);
            File.WriteAllText(Path.Combine(m_obbFolder, "main.obb"), "expansion");
            MakeDownloader(true, true);
            Frames(2);
            Assert.NotNull(GameObject.Find("Game"));
        }

        [Fact]
        public void ExpansionFileBranchesAndDownload()
        {
            // No storage shows the storage title with the splash hidden. Storage without the file
            // shows the file title, activates the download button and selects it.
            OBBDownloader noStorage = MakeDownloader(true, false);
            Frames(1);
            Assert.True(noStorage.InfoPanel.activeSelf);
            Assert.False(noStorage.SplashImage.activeSelf);
            Assert.Equal("No storage", noStorage.InfoTitle.text);
            EngineHost.Reset();

            OBBDownloader noFile = MakeDownloader(true, true);
            Frames(1);
            Assert.Equal("No file", noFile.InfoTitle.text);
            Assert.True(noFile.DownloadButton.activeSelf);
            Assert.Same(noFile.DownloadButton, EventSystem.current.currentSelectedGameObject);

            // A file that cannot be opened shows the error and the button again.
            Set(noFile, "obbPath", Path.Combine(m_obbFolder, "broken.obb"));
            noFile.OnDownloadPressed();
            Frames(3);
            Assert.StartsWith("Couldn't open", noFile.InfoText.text);
            Assert.True(noFile.InfoPanel.activeSelf);
            Set(noFile, "obbPath", null);

            // GOOGLE_PLAY_OBB_SOURCE names the file the download copies from. The press hides the
            // info panel at once, and over two seconds of frames (60 × 1/30 s) the copy lands as
            // main.obb and the game loads.
            string source = m_obbFolder + "-source";
            File.WriteAllText(source, "expansion");
            Environment.SetEnvironmentVariable("GOOGLE_PLAY_OBB_SOURCE", source);
            noFile.OnDownloadPressed();
            Assert.False(noFile.InfoPanel.activeSelf);
            Frames(60, 1f / 30f);
            File.Delete(source);
            Assert.True(File.Exists(Path.Combine(m_obbFolder, "main.obb")));
            Assert.NotNull(GameObject.Find("Game"));
        }
    }
}
