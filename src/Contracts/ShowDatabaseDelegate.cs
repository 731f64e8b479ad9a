/*
 * Parameterless callback that returns an exception object rather than throwing one.
 */
namespace GARRALIN.DataInsight.Database.Edx.Contracts
{
    public delegate System.Exception ShowDatabaseDelegate();
}
