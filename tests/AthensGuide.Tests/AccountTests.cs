/*
 * Drives the app's account screens through AppSession's text commands and checks what each job
 * leaves behind: the screen dump, a toast, the app's SQLite database or the ServerFixture's store.
 * Each test starts from a copy of one English data directory, so tests do not see each other's
 * local state. The server's state is shared across the "device" collection, whose tests run one at
 * a time, so each new account gets a unique e-mail from NewEmail. After a login or sign-up the
 * update offer is skipped, because content changed by other tests can put it in front of the main
 * menu.
 */
using System;
using Xunit;

namespace AthensGuide.Tests
{
    /// <summary>
    /// The account jobs, from the app's start on the device against the replacement server.
    /// </summary>
    [Collection("device")]
    public class AccountTests
    {
        /// <summary>
        /// The collection's single ServerFixture, which xunit passes in; these tests use it to read
        /// the server's Store.
        /// </summary>
        private readonly ServerFixture _server;

        public AccountTests(ServerFixture server)
        {
            _server = server;
        }

        private static string NewEmail(string name)
        {
            return name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.org";
        }

        /// <summary>
        /// Fills every sign-up field with matching passwords and submits. It returns past any
        /// update offer, with the new user logged in, which the logout, password and profile tests
        /// rely on.
        /// </summary>
        private static AppSession SignedUp(string email, string password)
        {
            var app = AppSession.StartWithEnglish();
            app.Run("tap textviewsecLoginButton", "tap sign_up_button", "type fullname Kostas", "type lastname Georgiou",
                "type email " + email, "type password " + password, "type password2 " + password, "tap tv_signup_btn");
            app.SkipUpdateOffer();
            return app;
        }

        [Fact]
        public void LogInRefusesAWrongPasswordThenOpensTheMainMenuLoggedIn()
        {
            var app = AppSession.StartWithEnglish();
            // The wrong password is typed before the login tap, so the screen returned by that tap
            // is the one that carries the refusal toast.
            app.Run("tap textviewsecLoginButton", "type login_username_textfield " + AppSession.DemoUser, "type login_password_textfield wrong");

            // Run returns only the screen after its last command, so the toast is checked in the
            // tap's own result and not in a later screen.
            Assert.Contains("toast: The e-mail or the password is wrong.", app.Run("tap login_login_button"));

            // LogIn types into the same two fields again, replacing the wrong password with the
            // demo password.
            app.LogIn();
            app.SkipUpdateOffer();
            // The drawer header is where the logged-in name and the logout entry show up.
            app.Run("tap menu_button");
            Assert.StartsWith("== MainMenuActivity", app.Screen);
            Assert.Contains("username_value TextView \"Demo User\"", app.Screen);
            Assert.Contains("nav_drawer_logout", app.Screen);
        }

        [Fact]
        public void GoogleSignInLogsInWithTheProfileTheServerGives()
        {
            var email = NewEmail("eleni");
            var app = AppSession.StartWithEnglish();

            // The Google button leads to AuthenticatorActivity, where the test supplies the
            // profile that the server returns.
            app.Run("tap textviewsecLoginButton", "tap login_google_button");
            Assert.StartsWith("== AuthenticatorActivity", app.Screen);
            app.Run("type auth_email " + email, "type auth_first_name Eleni", "type auth_last_name Nikou", "tap auth_sign_in");
            app.SkipUpdateOffer();
            app.Run("tap menu_button");

            Assert.Contains("username_value TextView \"Eleni Nikou\"", app.Screen);
            // The e-mail must also be among the users the app saved locally, not just shown in the
            // drawer.
            using (var db = app.OpenDatabase())
                Assert.Contains(db.GetSavedAppUsers(), u => u.Username == email);
        }

        [Fact]
        public void ForgottenPasswordShowsTheServersAnswer()
        {
            var app = AppSession.StartWithEnglish();
            // The address is unknown to the server, so the request fails with the failure toast.
            app.Run("tap textviewsecLoginButton", "tap forgot_password", "type email_edit_text nobody@example.org");
            Assert.Contains("toast: The password reset request failed.", app.Run("tap send_button"));

            // The second request uses the demo user's address, which the server knows.
            app.Run("tap forgot_password", "type email_edit_text " + AppSession.DemoUser);
            Assert.Contains("toast: Instructions to change your password have been sent to " + AppSession.DemoUser + ".", app.Run("tap send_button"));
        }

        [Fact]
        public void SignUpChecksThePasswordsMatchThenLogsTheNewUserIn()
        {
            var email = NewEmail("kostas");
            var app = AppSession.StartWithEnglish();
            app.Run("tap textviewsecLoginButton", "tap sign_up_button", "type fullname Kostas", "type lastname Georgiou",
                "type email " + email, "type password secret12", "type password2 secret13");

            // A mismatch leaves the form up: the dump shows password2's line with "!" after its
            // value instead of moving to the main menu.
            Assert.Contains("password2 EditText \"secret13\" ! ", app.Run("tap tv_signup_btn"));

            // Only the second password is retyped; the other fields keep what was typed above.
            app.Run("type password2 secret12", "tap tv_signup_btn");
            // SkipUpdateOffer returns the screen it ends on, so the main-menu check comes after
            // any dismissed offer.
            Assert.StartsWith("== MainMenuActivity", app.SkipUpdateOffer());
            using (var db = app.OpenDatabase())
                Assert.Equal(email, db.GetAppUser(app.LoggedInUserId()).Username);
        }

        [Fact]
        public void FacebookSignUpSendsTheFacebookIdAsFacebookId()
        {
            var email = NewEmail("anna");
            var app = AppSession.StartWithEnglish();

            app.Run("tap textviewsecLoginButton", "tap sign_up_button", "tap fb_signup", "type auth_email " + email,
                "type auth_first_name Anna", "type auth_last_name Kara", "tap auth_sign_in");

            Assert.StartsWith("== MainMenuActivity", app.SkipUpdateOffer());
            // Reads the user straight from the server's store to see which provider id the
            // Facebook sign-up filled in.
            var user = _server.Store.UserByName(email);
            Assert.False(string.IsNullOrEmpty(user.FacebookId));
            Assert.True(string.IsNullOrEmpty(user.GoogleId));
        }

        [Fact]
        public void LogOutRemovesTheStoredUser()
        {
            // A fresh account is used, so logging out does not touch the demo user that other
            // tests log in as.
            var app = SignedUp(NewEmail("logout"), "secret12");

            app.Run("tap menu_button", "tap nav_drawer_logout");
            app.SkipUpdateOffer();
            app.Run("tap menu_button");

            Assert.Contains("nav_drawer_login", app.Screen);
            // LoggedInUserId reads the logged-in-user setting from the database; null means the
            // setting or its description is gone.
            Assert.Null(app.LoggedInUserId());
        }

        [Fact]
        public void ChangePasswordNeedsTheOldOne()
        {
            var email = NewEmail("password");
            var app = SignedUp(email, "secret12");
            // A wrong old password is tried first; the new password stays typed for the retry
            // below.
            app.Run("tap menu_button", "tap nav_drawer_settings", "tap change_password", "type old_password wrong12", "type new_password better12");

            Assert.Contains("toast: The password could not be changed.", app.Run("tap sign_in_change"));

            app.Run("type old_password secret12");
            Assert.Contains("toast: Your password has been changed.", app.Run("tap sign_in_change"));
            // Logs in through the web service class directly, outside the app, to confirm that the
            // server accepts the new password.
            Assert.Equal(1, Droid.Data.RestWebServices.Login(email, "better12").ResponseState);
        }

        [Fact]
        public void EditProfileStoresTheNewNames()
        {
            var email = NewEmail("profile");
            var app = SignedUp(email, "secret12");

            // Only the nickname is changed on the profile screen before saving.
            app.Run("tap menu_button", "tap nav_drawer_settings", "tap user_profile", "type profile_nickname kg");

            Assert.Contains("toast: Saved successfully.", app.Run("tap sign_in_change"));
            // The nickname is checked twice: on the server through a fresh login response, and in
            // the app's local user row.
            Assert.Equal("kg", Droid.Data.RestWebServices.Login(email, "secret12").ResponseData.Nickname);
            using (var db = app.OpenDatabase())
                Assert.Equal("kg", db.GetAppUser(app.LoggedInUserId()).Nickname);
        }

        [Fact]
        public void DeletingTheUsersDataResetsTheCouponSyncDateTheStartReads()
        {
            var app = AppSession.StartWithEnglish();
            app.Run("tap textviewsecLoginButton");
            app.LogIn();
            // The demo user's login brings up the content-changed dialog; sign_in_button accepts
            // it, which downloads the user's trips.
            Assert.Contains("appContent TextView \"Your trips, routes, favourites or coupons have changed.", app.Screen);
            app.Run("tap sign_in_button");
            using (var db = app.OpenDatabase())
                Assert.NotEmpty(db.GetUserTrips(app.LoggedInUserId()));

            // delete_user_account is tapped with trips present, so the emptiness checked below
            // comes from the deletion.
            app.Run("tap menu_button", "tap nav_drawer_settings", "tap delete_user_account");

            using (var db = app.OpenDatabase())
            {
                Assert.Empty(db.GetUserTrips(app.LoggedInUserId()));
                // Besides the trips, the coupon sync date setting must be left with a null
                // description after the deletion.
                Assert.Null(db.GetApplicationSetting("LastCouponSyncDate").Description);
            }
        }
    }
}
