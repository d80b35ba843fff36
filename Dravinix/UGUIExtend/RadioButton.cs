/*
 * A toggle group that adopts the Toggle components on its direct children in Awake and forbids
 * switching every toggle off. ActiveIndex reads or selects by position in that adopted list, not
 * by child index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UGUIExtend
{
    public class RadioButton : ToggleGroup
    {
        private List<Toggle> _toggles;


        public RadioButton()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            for (var i = 0; i < transform.childCount; i++)
            {
                var toggle = transform.GetChild(i).GetComponent<Toggle>();
                if (toggle != null)
                {
                    RegisterToggle(toggle);
                    toggle.group = this;
                    // The child index is tested, not a toggle count, so when the first child has
                    // no Toggle, no toggle starts on.
                    toggle.isOn = i == 0;
                    if (_toggles == null)
                    {
                        _toggles = new List<Toggle>();
                    }

                    _toggles.Add(toggle);
                }
            }

            // The group cannot be left with no active toggle by clicking the current one.
            allowSwitchOff = false;
        }

        public int ActiveIndex
        {
            get
            {
                if (_toggles != null && _toggles.Count > 0)
                {
                    for (var i = 0; i < _toggles.Count; i++)
                    {
                        if (_toggles[i].isOn)
                        {
                            return i;
                        }
                    }
                }

                // Returns -1 when no toggles were found or none is on.
                return -1;
            }

            set
            {
                if (_toggles != null && _toggles.Count > 0)
                {
                    // An index outside the list is ignored; a valid one turns that toggle on, and
                    // NotifyToggleOn turns the other group members off.
                    if (value >= 0 && value < _toggles.Count)
                    {
                        var toggle = _toggles[value];
                        toggle.isOn = true;
                        NotifyToggleOn(toggle);
                    }
                }
            }
        }
    }
}
