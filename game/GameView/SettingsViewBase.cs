/*
 * Abstract settings screen. The language list, the selected language number and the on-off flags
 * are pushed in through write-only properties, and user changes go out through events. Showing and
 * hiding follow IShowHideView, with shown and hidden notifications.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameView
{
    public abstract class SettingsViewBase : MonoBehaviour,IShowHideView
    {
        public abstract List<string> languagesList { set; }

        public abstract int languageNum { set; }
        
        public abstract event Action<int> LanguageChangedEvent;
        
        public abstract event Action EffectsChangeEvent;
        
        public abstract event Action MusicChangeEvent;
        
        public abstract event Action AuthenticationChangeEvent;

        public abstract bool authenticationEnable { set; }

        public abstract bool effectsEnable { set; }

        public abstract bool musicEnable { set; }

        public abstract void ShowView();

        public abstract void HideView();

        public abstract event Action ViewShownEvent;

        public abstract event Action ViewHidedEvent;
        
    }
}
