/*
 * Runs a three-step intro screen. Each step's Show method sets the balloons, text, promo image,
 * indicator dots and skip-button label, and records the step in currentTab. The first two steps
 * each schedule the next step after five seconds. A horizontal fling moves one step forward or
 * back and sets userControl, which stops any pending automatic advance. The skip button opens the
 * main menu and the login button opens the login screen, each finishing this activity; the login
 * button is hidden when a user is already logged in.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AthensGuide.Droid.Data;

namespace AthensGuide.Droid.Activities
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class WalkthroughActivity : Activity, GestureDetector.IOnGestureListener
    {
        private enum SplashTab
        {
            first,
            second,
            third
        }

        /// <summary>
        /// Step currently shown; ShowSecondTab reads it before overwriting it, to choose between
        /// animated and instant changes.
        /// </summary>
        private SplashTab currentTab;
        /// <summary>
        /// Set on the first swipe and never cleared, so any delayed auto-advance still pending then
        /// does nothing.
        /// </summary>
        private bool userControl = false;
        private GestureDetector _gestureDetector;
        private RelativeLayout backgroundView;
        /// <summary>
        /// Background drawable that fades between the first step's look and the later steps' look.
        /// </summary>
        private Android.Graphics.Drawables.TransitionDrawable transition;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Walkthrough);

            UIBindings();
            // The activity itself receives the detected gestures through the listener methods
            // below.
            _gestureDetector = new GestureDetector(this);
            if (DataManager.Instance.LoggedInUser != null)
            {
                FindViewById<TextView>(Resource.Id.textviewsecLoginButton).Visibility = ViewStates.Gone;
            }
            ShowFirstTab();
        }

        /// <summary>
        /// Passes every touch to the gesture detector, which calls OnFling; returning false leaves
        /// the event otherwise unhandled.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            if (_gestureDetector != null)
            {
                _gestureDetector.OnTouchEvent(e);
            }
            return false;
        }

        public bool OnDown(MotionEvent e)
        {
            return false;
        }

        private enum SwipeDirection
        {
            left,
            right
        }
        
        /// <summary>
        /// Only horizontal distance counts; velocity is ignored. For example, a fling from x=300 to
        /// x=220 moves 80 px left, over the 50 px minimum, so the next step is shown. A fling from
        /// 300 to 270 is too short, and nothing changes.
        /// </summary>
        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            const float swipeMinDistance = 50;
            if (e1.GetX() - e2.GetX() > swipeMinDistance)
            {
                var swipe = SwipeDirection.left;
                ShowTab(swipe);
            }
            else if (e2.GetX() - e1.GetX() > swipeMinDistance)
            {
                var swipe = SwipeDirection.right;
                ShowTab(swipe);
            }
            return true;
        }

        public void OnLongPress(MotionEvent e)
        {
        }

        public bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
        {
            return false;
        }

        public void OnShowPress(MotionEvent e)
        {
        }

        public bool OnSingleTapUp(MotionEvent e)
        {
            return false;
        }

        #region additional functions

        public void ShowFirstTab()
        {
            // On return from the second step, the old drawable is reversed over 200 ms before the
            // background is set again below.
            if (transition != null)
                transition.ReverseTransition(200);
            currentTab = SplashTab.first;
            FindViewById<LinearLayout>(Resource.Id.anotherBalloonInfo).Visibility = ViewStates.Gone;
            FindViewById<View>(Resource.Id.forSecAndThirdView).Visibility = ViewStates.Visible;
            FindViewById<TextView>(Resource.Id.textmysecInfotext).Visibility = ViewStates.Invisible;
            FindViewById<LinearLayout>(Resource.Id.minorBalloonInfo).Visibility = ViewStates.Invisible;
            FindViewById<TextView>(Resource.Id.textviewsecSkipButton).Text = GetString(Resource.String.skip);
            FindViewById<ImageView>(Resource.Id.imagesecPromotionalImage).Visibility = ViewStates.Visible;
            // The background is reset and its TransitionDrawable kept, so ShowSecondTab can start
            // the forward fade.
            backgroundView = FindViewById<RelativeLayout>(Resource.Id.backgroundlayout);
            backgroundView.SetBackgroundResource(Resource.Drawable.splash_gradient);
            transition = (Android.Graphics.Drawables.TransitionDrawable)backgroundView.Background;
            using (var info = FindViewById<TextView>(Resource.Id.textmysecInfotext))
            {
                info.Visibility = ViewStates.Visible;
                info.Text = GetString(Resource.String.walkthrough_splash_azureProject);
            }
            FindViewById<ImageView>(Resource.Id.img_ind1).SetImageResource(Resource.Drawable.circle_indicator_dark_selected);
            FindViewById<ImageView>(Resource.Id.img_ind2).SetImageResource(Resource.Drawable.circle_indicator_dark_normal);
            FindViewById<ImageView>(Resource.Id.img_ind3).SetImageResource(Resource.Drawable.circle_indicator_dark_normal);
            // The delayed call is posted to a handler on the main looper, so ShowSecondTab runs on
            // the UI thread after five seconds. userControl is checked when the call fires, so a
            // swipe in the meantime cancels it.
            Task.Factory.StartNew(() =>
                                      {
                                          using (var h = new Handler(Looper.MainLooper))
                                          {
                                              h.PostDelayed(() =>
                                              {
                                                  if (!userControl)
                                                      ShowSecondTab();
                                              },
                                                   5000);
                                          }
                                      });
        }

        public void ShowSecondTab()
        {
            using (var anotherInfo = FindViewById<LinearLayout>(Resource.Id.anotherBalloonInfo))
            {
                anotherInfo.Visibility = ViewStates.Visible;
                // Coming back from the third step, the balloons fade to their second-step alpha;
                // coming from the first step, they are set at once.
                if (currentTab == SplashTab.third)
                {
                    anotherInfo.Animate().Alpha(1.0f);
                }
                else
                {
                    anotherInfo.Alpha = 1;
                }
            }
            using (var info = FindViewById<TextView>(Resource.Id.textmysecInfotext))
            {
                info.Visibility = ViewStates.Visible;
                info.Text = GetString(Resource.String.walkthrough_splash_ourProject);
            }
            using (var minorInfo = FindViewById<LinearLayout>(Resource.Id.minorBalloonInfo))
            {
                if (currentTab == SplashTab.third)
                {
                    minorInfo.Animate().Alpha(0.0f);
                }
                else
                {
                    minorInfo.Alpha = 0;
                }
                minorInfo.Visibility = ViewStates.Visible;
            }
            // The forward fade starts only when arriving from the first step; this test must stay
            // before currentTab is updated.
            if (currentTab == SplashTab.first)
                transition.StartTransition(200);
            currentTab = SplashTab.second;
            FindViewById<View>(Resource.Id.forSecAndThirdView).Visibility = ViewStates.Gone;
            FindViewById<ImageView>(Resource.Id.imagesecPromotionalImage).Visibility = ViewStates.Gone;
            FindViewById<TextView>(Resource.Id.textviewsecSkipButton).Text = GetString(Resource.String.skip);
            FindViewById<ImageView>(Resource.Id.img_ind1).SetImageResource(Resource.Drawable.circle_indicator_normal);
            FindViewById<ImageView>(Resource.Id.img_ind2).SetImageResource(Resource.Drawable.circle_indicator_selected);
            FindViewById<ImageView>(Resource.Id.img_ind3).SetImageResource(Resource.Drawable.circle_indicator_normal);
            // Same delayed advance as in ShowFirstTab, this time to the third step.
            Task.Factory.StartNew(() =>
                                      {
                                          using (var h = new Handler(Looper.MainLooper))
                                          {
                                              h.PostDelayed(() =>
                                              {
                                                  if (!userControl)
                                                      ShowThirdTab();
                                              },
                                                   5000);
                                          }
                                      });
        }

        public void ShowThirdTab()
        {
            currentTab = SplashTab.third;
            using (var anotherInfo = FindViewById<LinearLayout>(Resource.Id.anotherBalloonInfo))
            {
                // The main balloon dims to 0.4 and the minor balloon appears, each over 300 ms.
                anotherInfo.Animate().Alpha(0.4f).SetDuration(300);
            }
            using (var info = FindViewById<TextView>(Resource.Id.textmysecInfotext))
            {
                info.Visibility = ViewStates.Visible;
                info.Text = GetString(Resource.String.walkthrough_splash_personalizedTrip);
            }
            using (var minorInfo = FindViewById<LinearLayout>(Resource.Id.minorBalloonInfo))
            {
                minorInfo.Animate().Alpha(1.0f).SetDuration(300);
            }
            // On the last step the button reads next instead of skip; its click still opens the
            // main menu.
            FindViewById<TextView>(Resource.Id.textviewsecSkipButton).Text = GetString(Resource.String.next);
            FindViewById<ImageView>(Resource.Id.imagesecPromotionalImage).Visibility = ViewStates.Gone;
            FindViewById<ImageView>(Resource.Id.img_ind1).SetImageResource(Resource.Drawable.circle_indicator_normal);
            FindViewById<ImageView>(Resource.Id.img_ind2).SetImageResource(Resource.Drawable.circle_indicator_normal);
            FindViewById<ImageView>(Resource.Id.img_ind3).SetImageResource(Resource.Drawable.circle_indicator_selected);
        }

        /// <summary>
        /// Left flings advance from the first or second step, and right flings go back from the
        /// second or third. A left fling on the third step or a right fling on the first changes
        /// nothing. Any swipe hands control to the user.
        /// </summary>
        private void ShowTab(SwipeDirection swipe)
        {
            userControl = true;
            switch (swipe)
            {
                case SwipeDirection.left:
                    switch (this.currentTab)
                    {
                        case SplashTab.first:
                            this.ShowSecondTab();
                            this.currentTab = SplashTab.second;
                            break;
                        case SplashTab.second:
                            this.ShowThirdTab();
                            this.currentTab = SplashTab.third;
                            break;
                        default:
                            break;
                    }
                    break;
                case SwipeDirection.right:
                    switch (this.currentTab)
                    {
                        case SplashTab.second:
                            this.ShowFirstTab();
                            break;
                        case SplashTab.third:
                            this.ShowSecondTab();
                            break;
                        default:
                            break;
                    }
                    break;
            }
        }

        #endregion

        #region UI Bindings

        private void UIBindings()
        {
            // Both buttons finish the walkthrough, so pressing back does not return to it.
            FindViewById<TextView>(Resource.Id.textviewsecLoginButton).Click += (sender, args) =>
            {
                StartActivity(typeof(LoginActivity));
                Finish();
            };
            FindViewById<TextView>(Resource.Id.textviewsecSkipButton).Click += (sender, args) =>
            {
                StartActivity(typeof(MainMenuActivity));
                Finish();
            };
        }

        #endregion
    }
}
