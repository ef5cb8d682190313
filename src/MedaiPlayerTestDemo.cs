/*
 * A test screen for video playback. It scans a folder for files with the listed extensions, shows
 * their names on a fixed set of buttons, and loads the clicked file through
 * PromotSystem.PromotVideoPlayer. It controls a Unity VideoPlayer for play, pause, stop, loop,
 * speed and mute. Start wires the listeners and scans the cache directory, and Update refreshes
 * the state text every frame. A button's position in buttons picks the entry at the same position
 * in videoFiles, and each entry in videoFiles is a name relative to videoFolder.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class MedaiPlayerTestDemo : MonoBehaviour
{
    public InputField folderInputField;
    public Text infoText;
    public Toggle videoSoundMute;
    public Button prefab;
    public List<string> videoFormats = new List<string>() {
        "mp4",
    };
    public string videoFolder = "/storage/emulated/0/DCIM/Camera/Video";
    public InputField videoFileInputField;
    public PromotSystem.PromotVideoPlayer videoPlayer;
    public List<string> videoFiles = new List<string>();
    public VideoPlayer scrMedia;
    public List<Button> buttons = new List<Button>();
    public float currentSpeed = 1;
    public List<float> speedList = new List<float> { 0.5f, 1f, 2f, 4f };
    /// <summary>
    /// LoadVideo(string) overwrites this with a full path, and it can also be edited through
    /// videoFileInputField.
    /// </summary>
    public string currentVideoName = "EasyMovieTexture.mp4";
    public Text stateInfoText;

    public void FoldEndEditor(string text)
    {
        videoFolder = text;
    }


    /// <summary>
    /// 是否静音
    /// </summary>
    /// <param name="mute"></param>
    public void ChangeMuteState(bool mute)
    {
        Debug.LogError("ChangeMuteState" + mute + " -> " + Time.realtimeSinceStartup);
        PromotSystem.PromotVideoPlayer.SetMute(scrMedia, mute);
        FreshAudioSourceState();
    }
    private void FreshAudioSourceState()
    {
        if (infoText != null)
        {
            infoText.text = " -> mute :" + PromotSystem.PromotVideoPlayer.GetMute(scrMedia);
        }
    }


    public void ScanVideoFile(string folder)
    {
        folderInputField.text = videoFolder;
        videoFolder = folder;
        ScanVideoFile();
        // Set again after the scan so the field shows the folder with any trailing slash removed.
        folderInputField.text = videoFolder;
    }

    public void ScanVideoFile()
    {
        //去除末尾的 "/"
        if (videoFolder.EndsWith("/"))
        {
            // For example, /a/b/ becomes /a/b, so Substring(videoFolder.Length + 1) below cuts
            // exactly the folder and its separator.
            videoFolder = videoFolder.Substring(0, videoFolder.Length - 1);
        }

        videoFiles.Clear();
        if (System.IO.Directory.Exists(videoFolder))
        {
            string[] names = System.IO.Directory.GetFiles(videoFolder);
            for (int i = 0; i < names.Length; i++)
            {
                // The extension is the text after the last dot, lowercased, so /x/clip.MP4 matches
                // "mp4". With no dot, dotIndex + 1 is 0 and the whole path is compared, and the
                // dotIndex check rejects it anyway.
                int dotIndex = names[i].LastIndexOf('.');

                string fileType = names[i].Substring(dotIndex + 1).ToLower();

                if (dotIndex == -1 || !videoFormats.Contains(fileType))
                    continue;
                // remove root path
                videoFiles.Add(names[i].Substring(videoFolder.Length + 1));
            }
        }
        Debug.LogError("ScanVideoFile: " + videoFiles.Count + " in Folder" + videoFolder + "->" + Time.realtimeSinceStartup);
        //set name
        FreshButtonText();
    }

    public void AddButtonsLister()
    {
        // add on click listen
        for (int i = 0; i < buttons.Count; i++)
        {
            //note local val
            Button button = buttons[i];
            // button is copied on each pass. Capturing the shared loop variable i instead would give
            // every listener the final count.
            button.onClick.AddListener(() =>
            {
                OnPlayVideoButtonClick(button);
            });
            //set name
            Text label = button.GetComponentInChildren<Text>();
            if (label != null)
            {
                // These index labels are temporary: ScanVideoFile, called from Start right after
                // this, overwrites them through FreshButtonText.
                label.text = i.ToString();
            }
        }
    }

    public void FreshButtonText()
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            Text label = buttons[i].GetComponentInChildren<Text>();
            if (label != null)
            {
                // Buttons beyond the scanned files show "Null", and files beyond the button count
                // get no button.
                if (i < videoFiles.Count)
                {
                    label.text = videoFiles[i];
                }
                else
                {
                    label.text = "Null";
                }
            }
        }
    }

    public void OnPlayVideoButtonClick(Button button)
    {
        // A button's position picks the file at the same index, and a button without a file does
        // nothing.
        int index = buttons.IndexOf(button);
        if (index >= 0 && index < videoFiles.Count)
        {
            LoadVideo(videoFolder + "/" + videoFiles[index]);
        }
    }

    public void FileEndEditor(string text)
    {
        currentVideoName = text;
    }

    public void ToggleInverseLoop()
    {
        scrMedia.isLooping = !scrMedia.isLooping;
    }

    public void FreshStateInfo()
    {
        if (stateInfoText == null)
        {
            return;
        }
        string info = "";
        info += " ->loop " + scrMedia.isLooping;
        info += " ->Szie :(" + scrMedia.width + " , " + scrMedia.height + ")";
        info += " -> texture size " + (scrMedia.texture != null ? (scrMedia.texture.width + "." + scrMedia.texture.height) : " null");
        info += " ->Speed :" + currentSpeed;
        info += " ->Duration :(" + scrMedia.frame + " / " + scrMedia.frameCount + ")";
        info += " \n->State :-> isPlaying " + scrMedia.isPlaying
                + "-> isPaused " + scrMedia.isPaused
                + "-> isPrepared " + scrMedia.isPrepared;
        stateInfoText.text = info;
    }

    public void ChangeToStreamFolder()
    {
        ScanVideoFile(Application.streamingAssetsPath);
    }
    public void ChangeToCacheDir()
    {
        ScanVideoFile(LogApplicationPath.CachesDir);
    }

    void Start()
    {
        AddButtonsLister();

        // Runs before the input field is filled, so the field then shows the cache directory.
        ChangeToCacheDir();

        scrMedia.loopPointReached += OnEnd;

        folderInputField.text = videoFolder;
        folderInputField.onEndEdit.AddListener(FoldEndEditor);

        videoFileInputField.text = currentVideoName;
        videoFileInputField.onEndEdit.AddListener(FileEndEditor);

        //audio
        if (videoSoundMute != null)
        {
            if (scrMedia != null)
            {
                // The toggle is set before its listener is added, so this initial value does not
                // call ChangeMuteState.
                videoSoundMute.isOn = PromotSystem.PromotVideoPlayer.GetMute(scrMedia);
            }
            videoSoundMute.onValueChanged.AddListener(this.ChangeMuteState);
        }

    }

    // Update is called once per frame
    void Update()
    {
        FreshStateInfo();

        FreshAudioSourceState();
    }

    public void NextSpeed()
    {
        if (speedList.Count == 0)
        {
            return;
        }
        // IndexOf gives -1 for a speed not in the list, and adding Count + 1 keeps the value
        // non-negative before the modulo. With {0.5, 1, 2, 4}, speed 4 gives 3 + 5 = 8, and 8 % 4
        // = 0, so it wraps to 0.5. An unknown speed gives 4 % 4 = 0, the first entry.
        int index = speedList.IndexOf(currentSpeed);
        index = index + speedList.Count + 1;
        SetSpeed(speedList[index % (speedList.Count)]);
    }
    /// <summary>
    /// speed change go back
    /// </summary>
    public void NormalSpeed()
    {
        SetSpeed(1);
    }
    private void SetSpeed(float speed)
    {
        currentSpeed = speed;
        scrMedia.playbackSpeed = currentSpeed;
    }
    #region ButtonEvent
    public void LoadVideo(string videoName)
    {
        currentVideoName = videoName;
        videoFileInputField.text = currentVideoName;
        LoadVideo();
    }

    public void LoadVideo()
    {
        Debug.Log("LoadVideo:" + currentVideoName + " -> " + Time.realtimeSinceStartup);
        videoPlayer.SetVideoFilePath(currentVideoName);
    }

    public void UnLoad()
    {
        scrMedia.Stop();
    }

    public void Play()
    {
        // A paused player is stopped first, so Play starts again from the beginning instead of
        // resuming.
        if (!scrMedia.isPlaying)
        {
            if (scrMedia.isPaused)
            {
                scrMedia.Stop();
            }
        }
        scrMedia.Play();
    }

    public void Pause()
    {
        scrMedia.Pause();
    }

    public void Stop()
    {
        scrMedia.Stop();
    }

    void OnEnd(VideoPlayer source)
    {

    }

    #endregion
}
