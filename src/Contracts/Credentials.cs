/*
 * Mutable login pair. AreEmpty is true when either part is null, empty or whitespace, and Clear
 * nulls both parts, so AreEmpty is true afterwards.
 */
namespace GARRALIN.DataInsight.Database.Edx.Contracts
{
    /// <summary>
    /// Held in memory only.
    /// </summary>
    public class Credentials : ICredentials
    {
        public string Login { get; set; }

        public string Password { get; set; }

        public bool AreEmpty
        {
            get { return Login.IsBlank() || Password.IsBlank(); }
        }

        public void Clear()
        {
            Login = null;
            Password = null;
        }
    }
}
