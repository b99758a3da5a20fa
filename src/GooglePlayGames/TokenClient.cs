namespace GooglePlayGames
{
    using System;
    using GooglePlayGames.BasicApi;

    /// <summary>
    /// An interface to a Client that can do things that are needed for authentication
    /// </summary>
    internal interface TokenClient
    {
        /// <summary>
        /// Gets the email address for this account, which should be directly displayed to users.
        /// </summary>
        string GetEmail();

        /// <summary>
        /// Fetches the email address for this account, as an asynchronous operation. 
        /// Note that you may not want to use this for client initiated resolution, since
        /// it does not guarantee the email address is available by the time it completes.
        /// </summary>
        void GetEmail(Action<CommonStatusCodes, string> callback);

        /// <summary>
        /// Gets an access token for this account.
        /// </summary>
        string GetAccessToken();

        /// <summary>
        /// Gets a ID Token for the server client id, in the client-server handshake.
        /// Technically, the ID Token is specific to the calling audience (that is,
        /// it includes protections that will make it fail if unexpectedly stolen), so this should
        /// only be used when you intend to send it to one server (the one corresponding to the given
        /// server client id).
        /// </summary>
        void GetIdToken(string serverClientId, Action<string> idTokenCallback);

		/// <summary>
		/// Sets the rationale used in the consent screen in case the API needs authorization.
		/// </summary>
		/// <param name="rationale">Rationale.</param>
	    void SetRationale(string rationale);
    }
}
