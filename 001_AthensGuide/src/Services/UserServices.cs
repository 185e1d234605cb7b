/*
 * Login builds an Appuser with a new GUID id, the given username and fixed profile values.
 * LoginMethod holds the method names as string constants.
 */
using System;

namespace AthensGuide.Services
{
    public class UserServices
    {
        public static class LoginMethod
        {
            public const string Password = "password";
            public const string Twitter = "twitter";
            public const string Facebook = "facebook";
            public const string Google = "google";
        }

        public static Business.Models.Appuser Login(string loginMethod, string username, string pass, string socialMediaId)
        {
            // Stays null only if building the user throws, since the catch discards the exception
            // and the method falls through to return toRet.
            Business.Models.Appuser toRet = null;
            try
            {
                toRet = new Business.Models.Appuser()
                {
                    Id = Guid.NewGuid().ToString(),
                    FirstName = "Alex",
                    LastName = "Sample",
                    IsActive=1,
                    Nickname="nickName",
                    SelectedLanguage="en",
                    Sex="male",
                    Username= username
                };
            }
            catch(Exception)
            {

            }


            return toRet;
        }
    }
}
