/*
 * Base activity for screens with a row of tabs. Each child of the tabs_layout container is one
 * tab: a RelativeLayout holding a caption TextView, an image, and a tab_underline view.
 * SetMainContentView inflates the layout and then hooks a click handler to every tab. A click
 * updates SelectedTabIndex, moves the underline and calls TabSelected, which subclasses override.
 * The text, image, color and visibility helpers all look up the same container again on each call.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Java.Lang;

using System;
using System.Collections.Generic;

namespace AthensGuide.Droid.Activities
{
    /// <summary>
    /// Subclasses call SetMainContentView before the other helpers, because they all look up
    /// tabs_layout in the inflated layout.
    /// </summary>
    public class TabsActivityBase : ActionBarActivityBase
    {
        /// <summary>
        /// Starts true, so the first ToggleTabsVisibility(true) does nothing.
        /// </summary>
        protected bool IsTabsVisible = true;
        /// <summary>
        /// Index of the underlined tab; starts at 0, so a click on the first tab is ignored until
        /// another tab has been chosen.
        /// </summary>
        protected int SelectedTabIndex;

        protected override void SetMainContentView (int layoutResourceId)
        {
            base.SetMainContentView (layoutResourceId);
            // Runs after the base inflates the layout, since the click bindings need tabs_layout
            // to exist.
            TabsUiBindings ();
        }

        /// <summary>
        /// Tab i gets tabImages[i], with its caption hidden and its image shown. Tabs past the end
        /// of the list are hidden, so a list of 2 on a 4-tab row shows 2 tabs.
        /// </summary>
        protected void ShowTabImages (List<int> tabImages)
        {
            using (LinearLayout tabsLayout = FindViewById<LinearLayout> (Resource.Id.tabs_layout)) {
                for (int i = 0; i < tabsLayout.ChildCount; i++) {
                    RelativeLayout childLayout = (RelativeLayout)tabsLayout.GetChildAt (i);

                    // The same cut-off as SetTabsText. Calling both helpers with lists of
                    // different lengths leaves the shorter list's rule in force.
                    if (i < tabImages.Count) {

                        childLayout.Visibility = ViewStates.Visible;
                        for (int j = 0; j < childLayout.ChildCount; j++) {
                            View child = childLayout.GetChildAt (j);
                            if (child is TextView) {
                                ((TextView)child).Visibility = ViewStates.Gone;
                            } else if (childLayout.GetChildAt (j) is ImageView) {
                                ((ImageView)child).Visibility = ViewStates.Visible;
                                ((ImageView)child).SetImageResource (tabImages[i]);
                            }
                        }

                    } else {
                        childLayout.Visibility = ViewStates.Gone;
                    }
                }
            }
        }

        /// <summary>
        /// Sets only the captions. Image visibility is left as it was, and tabs beyond
        /// tabNames.Count are hidden.
        /// </summary>
        protected void SetTabsText (List<string> tabNames)
        {
            using (LinearLayout tabsLayout = FindViewById<LinearLayout> (Resource.Id.tabs_layout)) {
                for (int i = 0; i < tabsLayout.ChildCount; i++) {
                    RelativeLayout childLayout = (RelativeLayout)tabsLayout.GetChildAt (i);

                    if (i < tabNames.Count) {

                        childLayout.Visibility = ViewStates.Visible;
                        for (int j = 0; j < childLayout.ChildCount; j++) {
                            if (childLayout.GetChildAt (j) is TextView) {
                                ((TextView)childLayout.GetChildAt (j)).Text = tabNames [i];
                            }
                        }
                    } else {
                        childLayout.Visibility = ViewStates.Gone;
                    }
                }
            }
        }

        /// <summary>
        /// Accepts any string Color.ParseColor understands. If the string cannot be parsed, the
        /// exception is caught and the tabs keep their current colors.
        /// </summary>
        protected void SetTabColor (string colorHex)
        {
            try {
                Color color = Color.ParseColor (colorHex);

                PaintTabs (color);
            } catch (IllegalArgumentException) {

            }
        }

        protected void SetTabColor (Color color)
        {
            PaintTabs (color);
        }

        /// <summary>
        /// When the tabs are hidden, the selection goes back to the first tab and the underline
        /// moves with it. TabSelected is not called for this reset.
        /// </summary>
        protected void ToggleTabsVisibility (bool visible)
        {
            if (IsTabsVisible == visible) {
                return;
            }

            using (View tabsLayout = FindViewById (Resource.Id.tabs_layout)) {
                tabsLayout.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
            }

            if (!visible) {
                SelectedTabIndex = 0;
                MarkSelectedTab ();
            }

            IsTabsVisible = visible;
        }

        protected virtual void TabSelected (int tabIndex)
        {
        }

        /// <summary>
        /// Each handler captures its own copy of the index. The shared loop variable would give
        /// every tab the same value.
        /// </summary>
        private void TabsUiBindings ()
        {
            using (LinearLayout tabsLayout = FindViewById<LinearLayout> (Resource.Id.tabs_layout)) {

                int tabsCount = tabsLayout.ChildCount;
                for (int i = 0; i < tabsCount; i++) {
                    int index = i;
                    tabsLayout.GetChildAt (i).Click += delegate {
                        TabClicked (index);
                    };
                }
            }
        }

        private void TabClicked (int index)
        {
            // A repeated click on the current tab neither redraws nor notifies.
            if (index == SelectedTabIndex) {
                return;
            }

            SelectedTabIndex = index;

            MarkSelectedTab ();
            TabSelected (index);
        }

        /// <summary>
        /// Uses Invisible rather than Gone, so an unselected tab keeps the underline's space and
        /// the tabs don't shift in height.
        /// </summary>
        private void MarkSelectedTab ()
        {
            using (LinearLayout tabsLayout = FindViewById<LinearLayout> (Resource.Id.tabs_layout)) {
                for (int i = 0; i < tabsLayout.ChildCount; i++) {
                    tabsLayout.GetChildAt (i).FindViewById (Resource.Id.tab_underline).Visibility =
                        i == SelectedTabIndex ? ViewStates.Visible : ViewStates.Invisible;
                }
            }
        }

        /// <summary>
        /// Captions get the color as text color. Images are left as they are. Any other child, such
        /// as the underline, gets it as background.
        /// </summary>
        private void PaintTabs (Color color)
        {
            using (LinearLayout tabsLayout = FindViewById<LinearLayout> (Resource.Id.tabs_layout)) {
                int tabsCount = tabsLayout.ChildCount;
                for (int i = 0; i < tabsCount; i++) {
                    RelativeLayout childLayout = (RelativeLayout)tabsLayout.GetChildAt (i);

                    for (int j = 0; j < childLayout.ChildCount; j++) {
                        var child = childLayout.GetChildAt (j);
                        if (child is TextView) {
                            ((TextView)child).SetTextColor (color);
                        } else if (child is ImageView) {
                            continue;
                        } else {
                            childLayout.GetChildAt (j).SetBackgroundColor (color);
                        }
                    }
                }
            }
        }
    }
}
