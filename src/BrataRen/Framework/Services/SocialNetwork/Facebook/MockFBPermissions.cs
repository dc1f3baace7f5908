/*
 * Grants Facebook permissions locally. The two login classes merge the requested scope into the
 * static granted list and call their success callback at once. Permissions reports that list to
 * its success callback. Every step runs synchronously inside the constructor, so constructing the
 * object is the request, and the callback has finished before the new expression returns.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using BrataRen.Framework.SceneAttach;

namespace BrataRen.Framework.Services.SocialNetwork.Facebook
{
	public class LoginWithReadPermissions
	{
        private readonly Action _failureCallback;

        private readonly Action _successCallback;

        public LoginWithReadPermissions(string[] scope, Action success, Action failure)
        {
            _successCallback = success;
            _failureCallback = failure;
            // Union merges without duplicates, so requesting the same scope twice leaves a single
            // entry. The merged list lasts for the life of the process and is shared with
            // LoginWithPublishPermissions and Permissions.
            Permissions.granted = Permissions.granted.Union(scope).ToArray();

            AuthCallback();
        }

        private void AuthCallback()
        {
            _successCallback();

            return;
        }
	}

	public class LoginWithPublishPermissions
	{
		private readonly Action _failureCallback;

        private readonly Action _successCallback;

        public LoginWithPublishPermissions(string[] scope, Action success, Action failure)
        {
            _successCallback = success;
            _failureCallback = failure;
            Permissions.granted = Permissions.granted.Union(scope).ToArray();

            AuthCallback();
        }

        private void AuthCallback()
        {
            _successCallback();

            return;
        }
	}

    public class Permissions
	{
		private readonly Action _failureCallback;

        private readonly Action<string[]> _successCallback;

        /// <summary>
        /// Shared by all instances and starts empty, so a Permissions query made before any login
        /// reports no permissions.
        /// </summary>
        internal static string[] granted = new string[0];

        public Permissions(Action<string[]> success, Action failure)
        {
            _successCallback = success;
            _failureCallback = failure;

            Callback();
        }

        private void Callback()
        {
            var permissions = granted;

            _successCallback(permissions);
            return;
        }
	}
}
