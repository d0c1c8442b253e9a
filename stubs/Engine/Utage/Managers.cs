// Stand-ins for the managers Utage's AdvEngine exposes (config, save, parameters, UI status,
// backlog, graphics, message page). Nothing is drawn or saved to disk; they hold plain values.
using System.Collections.Generic;
using UnityEngine;

namespace Utage
{
    public class AdvConfig
    {
        public bool IsSkip { get; set; }

        public bool IsAutoBrPage { get; set; }

        public float MessageSpeed { get; set; }

        public float MessageWindowTransparency { get; set; }
    }

    public class AdvSaveManager
    {
        // The screen shot kept with a save.
        public Texture2D CaptureTexture { get; set; }

        public void ClearCaptureTexture()
        {
            CaptureTexture = null;
        }
    }

    // The scenario's parameters (such as player_name), set from the game and read by the script.
    public class AdvParamManager
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public bool TrySetParameter(string key, object parameter)
        {
            if (string.IsNullOrEmpty(key))
            {
                return false;
            }
            values[key] = parameter;
            return true;
        }

        public object GetParameter(string key)
        {
            object value;
            return values.TryGetValue(key, out value) ? value : null;
        }
    }

    public class AdvUiManager
    {
        public enum UiStatus
        {
            Default,
            Backlog
        }

        public UiStatus Status { get; set; }
    }

    public class AdvBacklog
    {
        public string Text;
        public string CharacterName;
        public string VoiceFileName;
    }

    public class AdvBacklogManager
    {
        readonly List<AdvBacklog> backlogs = new List<AdvBacklog>();

        public List<AdvBacklog> Backlogs
        {
            get { return backlogs; }
        }

        public void AddLog(string text, string characterName, string voiceFileName)
        {
            backlogs.Add(new AdvBacklog { Text = text, CharacterName = characterName, VoiceFileName = voiceFileName });
        }

        public void Clear()
        {
            backlogs.Clear();
        }
    }

    // One layer of shown graphics (background, characters, sprites); nothing is shown here.
    public class AdvGraphicGroup
    {
        public readonly string Name;

        public AdvGraphicGroup(string name)
        {
            Name = name;
        }

        public void FadeOutAll(float fadeTime)
        {
        }
    }

    public class AdvGraphicManager
    {
        readonly List<AdvGraphicGroup> groups = new List<AdvGraphicGroup>
        {
            new AdvGraphicGroup("Bg"),
            new AdvGraphicGroup("Character"),
            new AdvGraphicGroup("Sprite")
        };

        // (sic: Utage's own spelling)
        public List<AdvGraphicGroup> allGruop
        {
            get { return groups; }
        }
    }

    // The message window's current page.
    public class AdvPage
    {
        public string TextData { get; private set; }

        public string CharacterLabel { get; private set; }

        public void SetCharacterText(string text, string characterLabel)
        {
            TextData = text;
            CharacterLabel = characterLabel;
        }
    }
}
