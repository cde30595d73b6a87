/*
 * Contract for article violations that only hands out new identifiers.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public interface IArticleViolationsDAO
    {
        long GetNewId();
    }
}
