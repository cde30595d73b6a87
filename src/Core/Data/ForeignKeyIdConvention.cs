/*
 * Extends EF's foreign key discovery so that a scalar counts as the dependent key only when its
 * name is a prefix, an underscore and the principal key name. The prefix is the dependent's
 * navigation name if it has one, otherwise the principal type name.
 */
using System;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Linq;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Соглашение модели: внешний ключ связи - скаляр &lt;Навигация&gt;_Id, а без навигации на
    /// зависимой стороне - &lt;ГлавнаяСущность&gt;_Id (например, Operation_Id).
    /// </summary>
    public class ForeignKeyIdConvention : ForeignKeyDiscoveryConvention
    {
        protected override bool MatchDependentKeyProperty(AssociationType associationType, AssociationEndMember dependentAssociationEnd, EdmProperty dependentProperty,
            EntityType principalEntityType, EdmProperty principalKeyProperty)
        {
            // Finds the dependent's navigation for this association, if there is one.
            var navigation = dependentAssociationEnd.GetEntityType().NavigationProperties.FirstOrDefault(x => x.RelationshipType == associationType);
            var prefix = navigation != null ? navigation.Name : principalEntityType.Name;
            // Ordinal comparison is case-sensitive. With OfficialPerson and key Id, only
            // "OfficialPerson_Id" matches.
            return string.Equals(dependentProperty.Name, prefix + "_" + principalKeyProperty.Name, StringComparison.Ordinal);
        }
    }
}
