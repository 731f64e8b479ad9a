namespace GARRALIN.DataInsight.Database.Edx.Contracts
{
    /// <summary>
    /// The login that last passed the service, shared by the facade, the database and the browser.
    /// </summary>
    public interface ICredentials
    {
        string Login { get; set; }
        string Password { get; set; }
        bool AreEmpty { get; }
        void Clear();
    }
}
