/*
 * Serializable containers matching the app-request list payload. That payload is a data list of
 * requests and paging cursors for the next and previous pages.
 */
using System.Collections.Generic;

namespace BrataRen.Bounzy
{
    [System.Serializable]
    public class GameRequest
    {
        public List<RequestDetails> data;
        public Paging paging;
    }

    [System.Serializable]
    public class RequestDetails
    {
        public ApplicationDetails application;
        public string created_time;
        public RequestFrom from;
        /// <summary>
        /// FacebookServiceUtil compares this against its gift text to decide whether the request is
        /// a chest gift.
        /// </summary>
        public string message;
        public RequestTo to;
        public string id;
    }

    [System.Serializable]
    public class ApplicationDetails
    {
        public string category;
        public string link;
        public string name;
        public string id;
    }

    [System.Serializable]
    public class RequestFrom
    {
        public string name;
        /// <summary>
        /// Forms the per-friend database key when a received gift is saved.
        /// </summary>
        public string id;
    }

    [System.Serializable]
    public class RequestTo
    {
        public string name;
        public string id;
    }

    [System.Serializable]
    public class Cursors
    {
        public string before;
        public string after;
    }

    [System.Serializable]
    public class Paging
    {
        public Cursors cursors;
    }
}
