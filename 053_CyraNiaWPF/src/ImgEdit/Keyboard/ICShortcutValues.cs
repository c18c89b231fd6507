/*
 * Serializable record of one keyboard shortcut: modifier codes, event source and key as integers,
 * and a hotkey string, each exposed through a get/set property that stores the value without
 * checks.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Effects;
using System.Xml.Serialization;
using System.Drawing.Imaging;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using CyraNia.WPF.ImgEdit;

namespace CyraNia.WPF.ImgEdit.Keyboard
{
    [Serializable]
    public class ICShortcutValues
    {
        /// <summary>
        /// Stays null until assigned; the setter keeps the caller's list instance, so later edits
        /// to that list show through Modifiers.
        /// </summary>
        private List<int> modifiers;        
        private int eventSource;
        private int key;
        private string hotkey;

        public List<int> Modifiers
        {           
            get { return modifiers; }
            set { modifiers = value; }
        }

        public int EventSource
        {            
            get { return eventSource; }
            set { eventSource = value; }
        }

        public int Key
        {           
            get { return key; }
            set { key = value; }
        }

        public string HotKey
        {            
            get { return hotkey; }
            set { hotkey = value; }
        }
    }
}
