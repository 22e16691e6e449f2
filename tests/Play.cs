using admob;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh install: the last test's scene is ended (the splash is built, not started),
/// saved settings and the ad networks are cleared, and the game's statics are as at a new launch.
/// </summary>
public abstract class Play
{
    protected Play()
    {
        Engine.SceneLoaded = Scenes.Build;
        Application.LoadLevel(0);
        Engine.Frame(0);
        PlayerPrefs.DeleteAll();
        Advertisement.ready = false;
        Advertisement.result = ShowResult.Failed;
        Advertisement.shown.Clear();
        Admob.Instance().interstitialLoaded = false;
        Admob.Instance().interstitialsShown = 0;
        Application.openedURL = null;
        Application.quit = false;
        mainUI.is_music = false;
        mainUI.isNotShowAdd = false;
        level_handelling.checkpoint = 0;
    }

    /// <summary>Loads a scene and runs its first frame, so that its scripts have started.</summary>
    protected static void Load(int index)
    {
        Application.LoadLevel(index);
        Engine.Frame(0);
        Engine.Frame(0);
    }

    protected static int Scene { get { return SceneManager.GetActiveScene().buildIndex; } }

    protected static void Video(ShowResult result)
    {
        Advertisement.ready = true;
        Advertisement.result = result;
    }
}
