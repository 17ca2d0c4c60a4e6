/*
 * Wraps the two Facebook login prompts, each with a fixed permission list, and reports whether the
 * token holds the publish permission. The callbacks ignore the login result, so callers must check
 * FB.IsLoggedIn or HavePublishActions themselves, as GameMenu's login does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;

namespace SolitaireGame
{
    /// <summary>
    /// Facebook logins with read or publish permissions.
    /// </summary>
    public static class FBLogin
    {
        private static readonly List<string> ReadPermissions = new List<string> { "public_profile", "user_friends" };
        private static readonly List<string> PublishPermissions = new List<string> { "publish_actions" };

        public static bool HavePublishActions
        {
            get
            {
                // IsLoggedIn is checked first, so the token is read only when logged in.
                return FB.IsLoggedIn && AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions");
            }
        }

        public static void PromptForLogin(Action callback)
        {
            FB.LogInWithReadPermissions(ReadPermissions, (ILoginResult result) => callback());
        }

        public static void PromptForPublish(Action callback)
        {
            FB.LogInWithPublishPermissions(PublishPermissions, (ILoginResult result) => callback());
        }
    }
}
