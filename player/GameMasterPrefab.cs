/*
 * Assembles the GameMaster object inside one Engine.BuildPrefab scope. It gets sound, looping
 * music, level and skill data, an ad controller with a hidden banner, and a toast canvas. The
 * toast and the interstitial ad are built first as separate objects. Neither is parented to the
 * GameMaster; they are only stored in the prefab fields of ToastManager and DummyAd. Callers
 * either keep the returned object as a reference or instantiate it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    // The GameMaster prefab: sound, music, data, ads and toasts, kept across scenes once instantiated.
    public static class GameMasterPrefab
    {
        public static GameObject Build()
        {
            using (Engine.BuildPrefab())
            {
                Toast toast = BuildToast();
                DummyInterstitialAd interstitial = BuildInterstitial();

                GameObject gm = new GameObject("GameMaster");
                gm.AddComponent<DonotDestroyOnLoad>();
                Sound sound = gm.AddComponent<Sound>();
                // One object carries three AudioSources. The first two go to Sound and the third
                // to Music, each handed over explicitly, because GetComponent would always return
                // the first.
                sound.effectSource = gm.AddComponent<AudioSource>();
                sound.loopSource = gm.AddComponent<AudioSource>();
                sound.buttonClips = Clips(typeof(Sound.Button));
                sound.otherClips = Clips(typeof(Sound.Others));
                Music music = gm.AddComponent<Music>();
                music.source = gm.AddComponent<AudioSource>();
                music.source.clip = Ui.Clip("bgm");
                music.source.loop = true;
                gm.AddComponent<LevelData>().rubbishDef = Resources.Load<RubbishDef>("data/RubbishDef");
                gm.AddComponent<SkillManager>().skillDef = Resources.Load<SkillDef>("data/SkillDef");

                // DummyAd finds this child as "GameMaster(Clone)/AdController".
                GameObject ads = new GameObject("AdController");
                ads.transform.SetParent(gm.transform, false);
                AdController adController = ads.AddComponent<AdController>();
                ads.AddComponent<DummyAd>().interstitialAdPrefab = interstitial;
                Canvas bannerCanvas = Ui.Canvas("BannerCanvas", RenderMode.ScreenSpaceOverlay, 10, ads.transform);
                // At y -610 with height 60, the banner spans -640 to -580, the bottom strip of a
                // 1280-high layout.
                Image banner = Ui.Image("banner", bannerCanvas.transform, "banner", 0, -610, 720, 60, false);
                Ui.Text("Text", banner.transform, "横幅广告(模拟)", 0, 0, 720, 60);
                // The banner starts hidden; AdController receives the object so it can show it.
                banner.gameObject.SetActive(false);
                adController.banner = banner.gameObject;

                // The sorting orders are banner 10, interstitial 100 and toast 200, so toasts draw
                // over both ads. Host also lists root canvases in this order.
                Canvas toastCanvas = Ui.Canvas("ToastCanvas", RenderMode.ScreenSpaceOverlay, 200, gm.transform);
                toastCanvas.gameObject.AddComponent<ToastManager>().toastPrefab = toast;
                return gm;
            }
        }

        // One blank clip per enum value, named after it, at the value's index.
        private static AudioClip[] Clips(Type e)
        {
            string[] names = Enum.GetNames(e);
            AudioClip[] clips = new AudioClip[names.Length];
            // Enum.Parse followed by the int cast yields each name's numeric value, which becomes
            // the array slot. This needs the values to run 0..count-1 without gaps. A value of
            // count or more throws, and a duplicate value leaves one slot empty.
            foreach (string n in names) clips[(int)Enum.Parse(e, n)] = Ui.Clip(n);
            return clips;
        }

        private static Toast BuildToast()
        {
            GameObject go = Ui.Node("Toast", null, 0, 0, 400, 60);
            CanvasGroup group = go.AddComponent<CanvasGroup>();
            // A CanvasGroup that blocks no raycasts makes Host.BlocksRaycasts reject the toast, so
            // a toast never refuses a tap.
            group.blocksRaycasts = false;
            group.interactable = false;
            Image image = go.AddComponent<Image>();
            image.sprite = Sprite.CreatePlaceholder("toast", 400, 60);
            image.color = new Color(0, 0, 0, 0.7f);
            image.raycastTarget = false;
            Toast toast = go.AddComponent<Toast>();
            toast.canvasGroup = group;
            toast.image = image;
            // The text box, 440x160, is larger than the 400x60 background it sits on.
            toast.text = Ui.Text("Text", go.transform, "", 0, 0, 440, 160);
            return toast;
        }

        private static DummyInterstitialAd BuildInterstitial()
        {
            Canvas canvas = Ui.Canvas("InterstitialAd", RenderMode.ScreenSpaceOverlay, 100);
            DummyInterstitialAd ad = canvas.gameObject.AddComponent<DummyInterstitialAd>();
            // The near-opaque full-screen blocker covers everything under the interstitial,
            // leaving only its close button at (250, 560) reachable.
            Ui.Blocker("Background", canvas.transform).color = new Color(0, 0, 0, 0.9f);
            Ui.Text("Text", canvas.transform, "插屏广告(模拟)", 0, 100, 600, 80);
            Ui.Button("CloseButton", canvas.transform, "关闭", 250, 560, ad, "OnCloseClick", 160, 80);
            return ad;
        }
    }
}
