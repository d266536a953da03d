/*
 * Decides whether a catalogue meta field is meant for print. With the printing channel switched
 * off, every field passes. Otherwise the field's content type is loaded and its same-named
 * property is found, and the answer is whether that property's model carries a single
 * PrintingPropertyAttribute, which is handed back through the out parameter.
 */
namespace RenleRa.InDesignIntegration.Extensions {
	using EPiServer.DataAbstraction;
	using EPiServer.DataAbstraction.RuntimeModel;
	using EPiServer.ServiceLocation;
	using Mediachase.MetaDataPlus.Configurator;
	using PELSALIAJoinCMS.Core.Attributes;
	using PELSALIAJoinCMS.Core.Configuration;

	public static class MetaFieldExtension
    {

        public static bool IsPrintingChannelProperty(this MetaField metaField, out PrintingPropertyAttribute printingProperty)
        {
            printingProperty = null;
            if (!AppConfig.Instance.EnablePrintingChannel)
            {
                // Returns true while printingProperty stays null, so callers cannot rely on the
                // attribute being set.
                return true;
            }
            var contentTypeRepo = ServiceLocator.Current.GetInstance<IContentTypeRepository>();
            var propertyDefinitionRepo = ServiceLocator.Current.GetInstance<IPropertyDefinitionRepository>();

            // Only the first owning meta class is used, and the list must hold at least one.
            var contentType = contentTypeRepo.Load(metaField.OwnerMetaClassIdList[0].ToString());

            if (contentType != null)
            {
                foreach (var item in contentType.PropertyDefinitions)
                {
                    var propDef = item.CreateWritableClone();
                    // The name match is exact and case-sensitive, and the first match that has a
                    // property model decides the result.
                    if (propDef != null && propDef.Name.Equals(metaField.Name))
                    {
                        var propDefModel = ServiceLocator.Current.GetInstance<ContentTypeModelRepository>().GetPropertyModel(propDef.ContentTypeID, propDef);
                        if (propDefModel != null)
                        {
                            return propDefModel.Attributes.TryGetSingleAttribute(out printingProperty);
                        }
                    }
                }
            }

            return false;
        }
    }
}
