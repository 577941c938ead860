/*
 * Declares the steps that build a configuration XML document from a base root. These steps merge
 * in collections and lists, gather add and remove items per spec from software or
 * hardware-software pairs, and apply them to GUID-keyed elements. They also drop elements whose
 * features do not match, write header values, and strip placeholders and comments.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Configuration.Generator.Models;

namespace Configuration.Generator
{
    public interface IConfigurationCompiler
    {
        void AddCollectionsAndLists( XElement baseRoot , XElement collectionsRoot , XElement listsRoot );
        /// <summary>
        /// This method returns a collection, unlike RemoveElements, which returns nothing.
        /// </summary>
        ICollection<XElement> AddElements( ICollection<XElement> guidElements , ICollection<XElement> addElements );
        (ICollection<XElement> addElements , ICollection<XElement> removeElements) CollectAddRemoveItems( IEnumerable<Software> softwares , string hardwareVersion , int specId );
        (ICollection<XElement> addElements , ICollection<XElement> removeElements) CollectAddRemoveItems( IEnumerable<HardwareSoftwarePair> hardwareSoftwarePairs , int specId );
        /// <summary>
        /// It takes both a software version and a configurator version, so which software passes
        /// can depend on either.
        /// </summary>
        ICollection<Software> FilterValidSoftwares( ICollection<Software> softwares , Version softwareVersion , Version configuratorVersion );
        /// <summary>
        /// Header values arrive as strings, except the spec id, which is an int as elsewhere in
        /// this interface.
        /// </summary>
        void AddHeaderElements( XElement baseRoot , string softwareVersion , string title , string minimumConfiguratorVersion , string hardwareVersion , string fmType , int specId );
        void RemoveElements( ICollection<XElement> guidElements , ICollection<XElement> removeElements );
        void RemoveElementsIfFeaturesDoNotMatch( XElement baseRoot , ICollection<int> features );
        void RemovePlaceholdersAndComments( XElement baseRoot );
        ICollection<XElement> SimplifyAddItems( ICollection<XElement> addItems , bool reverseAddOrder );
    }
}
