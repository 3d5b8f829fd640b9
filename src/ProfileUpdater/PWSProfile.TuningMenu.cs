/*
 * Updates a profile XML file to version 3.7 by reading its TuningMenu child into a
 * FeaturePropertyTuningMenu and passing that to FeaturePropertyUtilXML.TuningMenuSave.
 * UpdateFrom3_6To3_7 loads the file and calls GetPropertyTuningMenu. That method resets the root's
 * attributes, parses each tuning setting into the profile object and removes the TuningMenu
 * element. The updater then saves the document back to the same path. Exceptions are swallowed,
 * giving null from the reader and "0" from the updater.
 */
using ObriRio;
using FeatureControl;
using System;
using System.Xml.Linq;
using System.Collections.Generic;

namespace ProfileUpdater
{
    public static partial class PWSProfile
    {
        /// <summary>
        /// Value becomes true only for "true" in any letter case, and any other text gives false. A
        /// null node leaves Value untouched, so the caller's earlier value stands.
        /// </summary>
        private static void GetBoolFromNode(XElement Node, ref bool Value)
        {
            if (Node == null) { return; }
            try
            {
                Value = Node.Value.ToLower() == "true";
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The document is changed in place: the root keeps only a new Version attribute and
        /// possibly IsRecommended, and on success the TuningMenu element is removed. The method
        /// returns null when no property dictionary is built or when anything throws.
        /// </summary>
        public static FeaturePropertyTuningMenu GetPropertyTuningMenu(XDocument XmlFile, string ProfileVersion)
        {
            try
            {
                // The returned dictionary is discarded, and the root's children are read again
                // further down.
                LegacyPropertyXMLHelper.Childrens2Dict(XmlFile.Root);
                XElement PodiumNode = XmlFile.Root;

					/* If the Attribute IsRecommended is in this Node the advanced Property TuningMenu will be rebuilt and set to IsRecommended. */
					bool IsAdvancedPropertyRecommended = false;
				var IsRecommendedAttribute = PodiumNode.Attribute("IsRecommended");
				if (IsRecommendedAttribute != null)
				{
					// Only the exact string "True" counts here, so "true" leaves the flag false.
					if (IsRecommendedAttribute.Value == "True")
					{
						IsAdvancedPropertyRecommended = true;
					}
				}

					/* Remove Previous Stored Attributes, because now They are embedded into the Child Elements
					 * The Version of the Node is set to the current Version.
					 */
					PodiumNode.RemoveAttributes();
                // RemoveAttributes just above drops every root attribute, which is why
                // IsRecommended must be read before it and written back after it.
                PodiumNode.SetAttributeValue("Version", ProfileVersion);
					if (IsAdvancedPropertyRecommended == true)
					{
						PodiumNode.SetAttributeValue("IsRecommended", "True");
					}

					var TuningMenuNode = LegacyPropertyXMLHelper.GetNode(LegacyPropertyXMLHelper.Childrens2Dict(PodiumNode), "TuningMenu");
                Dictionary<string, XElement> propertyDict = LegacyPropertyXMLHelper.Childrens2Dict(TuningMenuNode);
                FeaturePropertyTuningMenu Profile = new FeaturePropertyTuningMenu();
                // When this is null, the root attributes have already been rewritten, and
                // UpdateFrom3_6To3_7 skips TuningMenuSave but still saves the file.
                if (propertyDict != null)
                {
                    var MpsNode = LegacyPropertyXMLHelper.GetNode(propertyDict, "MPS");
                    var SensitivityNode = LegacyPropertyXMLHelper.GetNode(propertyDict, "SEN");
                    var SetupIdxNode = LegacyPropertyXMLHelper.GetNode(propertyDict, "SETUPIDX");
                    var NdpNode = LegacyPropertyXMLHelper.GetNode(propertyDict, "NDP");
                    var DprNode = LegacyPropertyXMLHelper.GetNode(propertyDict, "DPR");
                    var ApmNode = LegacyPropertyXMLHelper.GetNode(propertyDict, "APM");
                    var DriNode = LegacyPropertyXMLHelper.GetNode(propertyDict, "DRI");
                    var SprNode = LegacyPropertyXMLHelper.GetNode(propertyDict, "SPR");
                    var FfNode = LegacyPropertyXMLHelper.GetNode(propertyDict, "FF");
                    var FeiNode = LegacyPropertyXMLHelper.GetNode(propertyDict, "FEI");
                    var ShoNode = LegacyPropertyXMLHelper.GetNode(propertyDict, "SHO");
                    var IntNode = LegacyPropertyXMLHelper.GetNode(propertyDict, "INT");
                    var NinNode = LegacyPropertyXMLHelper.GetNode(propertyDict, "NIN");
                    var BrfNode = LegacyPropertyXMLHelper.GetNode(propertyDict, "BRF");
                    var AbsNode = LegacyPropertyXMLHelper.GetNode(propertyDict, "ABS");
                    var ForNode = LegacyPropertyXMLHelper.GetNode(propertyDict, "FOR");
                    var NfrNode = LegacyPropertyXMLHelper.GetNode(propertyDict, "NFR");
                    var FfsNode = LegacyPropertyXMLHelper.GetNode(propertyDict, "FFS");
                    var InStandardModeNode = LegacyPropertyXMLHelper.GetNode(propertyDict, "InStandardMode");
                    var CbpNode = LegacyPropertyXMLHelper.GetNode(propertyDict, "CBP");
                    var FulNode = LegacyPropertyXMLHelper.GetNode(propertyDict, "FUL");

                    GetByteFromNode(MpsNode, ref Profile.MPS);
                    // SEN goes through the divided-by-10 reader rather than the plain byte reader.
                    GetByteDividedBy10FromNode(SensitivityNode, ref Profile.SEN);
                    GetByteFromNode(SetupIdxNode, ref Profile.SetupIDX);
                    GetByteFromNode(NdpNode, ref Profile.NDP);
                    GetByteFromNode(DprNode, ref Profile.DPR);
                    GetByteFromNode(ApmNode, ref Profile.APM);
                    // DRI is the only setting read as a signed byte.
                    GetSByteFromNode(DriNode, ref Profile.DRI);
                    GetByteFromNode(SprNode, ref Profile.SPR);
                    GetByteFromNode(FfNode, ref Profile.FF);
                    GetByteFromNode(FeiNode, ref Profile.FEI);
                    GetByteFromNode(ShoNode, ref Profile.SHO);
                    GetByteFromNode(IntNode, ref Profile.INT);
                    GetByteFromNode(NinNode, ref Profile.NIN);
                    GetByteFromNode(BrfNode, ref Profile.BRF);
                    // The ABS element fills Profile.BLI.
                    GetByteFromNode(AbsNode, ref Profile.BLI);
                    GetByteFromNode(ForNode, ref Profile.FOR);
                    GetByteFromNode(NfrNode, ref Profile.NFR);
                    GetByteFromNode(FfsNode, ref Profile.FFS);

							// With IsRecommended set, standard mode starts as false, but an
							// InStandardMode element read next still overrides it because
							// GetBoolFromNode only writes when the node exists.
							if (IsAdvancedPropertyRecommended == true)
							{
								Profile.IsInStandardMode = false;
							}


							GetBoolFromNode(InStandardModeNode, ref Profile.IsInStandardMode);

                    GetByteFromNode(CbpNode, ref Profile.CBP);
                    GetByteFromNode(FulNode, ref Profile.FUL);
                    // The legacy element is removed from the document before the parsed profile is
                    // returned.
                    TuningMenuNode.Remove();


                    return Profile;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception)
            {
                // Any exception yields null, and changes already made to the document stay.
                return null;
            }
        }

        /// <summary>
        /// Overwrites the file in place. Returns "3.7" on success and "0" if loading, reading the
        /// tuning menu or saving throws.
        /// </summary>
        private static string UpdateFrom3_6To3_7(string File)
        {
            try
            {
                string NewVersion = "3.7";
                XDocument XmlFile = XDocument.Load(File);
                XElement PodiumProfileXml = XmlFile.Root;

                /* ADD .NEW PROPERTY */
                FeaturePropertyTuningMenu FeaturePropertyTuningMenu = PWSProfile.GetPropertyTuningMenu(XmlFile, NewVersion);
                // Without a parsed menu nothing is written back, yet the document is still saved
                // with the root changes GetPropertyTuningMenu already made.
                if (FeaturePropertyTuningMenu != null)
                {
                    FeaturePropertyUtilXML FeaturePropertyUtilXML = new FeaturePropertyUtilXML();
                    // The root is given to the utility before TuningMenuSave, so the save targets
                    // this loaded document.
                    FeaturePropertyUtilXML.SetXMLRoot(PodiumProfileXml);
                    FeaturePropertyUtilXML.TuningMenuSave(FeaturePropertyTuningMenu);
                }

                /* SAVE THE FILE */
                XmlFile.Save(File);
            }
            catch (Exception)
            {
                // "0" stands in place of a version string to mark failure.
                return "0";
            }
            return "3.7";
        }
    }
}
