namespace com.welteno.gallero
{
    /// <summary>
    /// What to do with the user settings once SaveSettingsSolo has fetched them, and the data to
    /// do it with: a window or model to save, the preferences to save, or a model type.
    /// </summary>
    public class SoloContext
    {
        public WhatToDo WhatToDo;
        public SvWindowData WindowData;
        public object PreferencesData;
        public string Type;
    }
}
