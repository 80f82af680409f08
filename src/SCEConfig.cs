/*
 * Keeps a snapshot of an assembly's component placements as a tree of SCEComponent objects that
 * mirrors the model's component hierarchy, each node holding a placement matrix in TransF. The
 * tree is built either from the live model (CreateConfig) or from saved XML
 * (CreateConfigFromXMLNode). One of these must run first, because every other method walks
 * componentsList. Once built, the snapshot can be compared with live placements to flag moved
 * components and record their deltas. Those deltas can be pushed into another config, and the
 * stored matrices can be written back to the model or out to XML. Matching between levels, configs
 * and XML elements is purely by position, counting only components whose Master is non-null.
 */
using System;
using System.Collections.Generic;
using SpaceClaim.Api.V13;
using SpaceClaim.Api.V13.Extensibility;
using SpaceClaim.Api.V13.Geometry;
using SpaceClaim.Api.V13.Modeler;
using System.Windows.Forms;
using System.Xml;

namespace SCExplode
{
    class SCEConfig
    {
        int index;
        /// <summary>
        /// Top-level nodes of the tree; null until CreateConfig or CreateConfigFromXMLNode assigns
        /// a new list.
        /// </summary>
        List<SCEComponent> componentsList;
        /// <summary>
        /// Serves as the display text and also as the XML element name in AddConfigXMLElement, and
        /// is reset from that element name on load, so it must be a valid XML name or CreateElement
        /// throws.
        /// </summary>
        protected string name = "AssemblyConfig";
        SCEAssembly scEAssembly;
        bool needsUpdate = false;

        public SCEConfig(SCEAssembly _scEAssembly)
        {
            scEAssembly = _scEAssembly;
        }

        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        public List<SCEComponent> ComponentsList
        {
            get { return componentsList; }
            set { componentsList = value; }
        }

        public override string ToString()
        {
            return name;
        }

        public string DisplayName
        {
            get { return name; }
            set { name = value; }
        }

        //---------------------------------------- Config Methods

        internal void CreateConfig()
        {
            // A new list replaces any earlier snapshot rather than merging into it.
            componentsList = new List<SCEComponent>();
            Part mainPart = scEAssembly.SCAssembly;
            // Components whose Master is null are skipped, so list positions count only components
            // with a master; the index-based pairing in UpdateAsPerEarlierConfig and the XML
            // loader depends on this.
            foreach (IComponent sc in mainPart.Components)
            {
                Component component = sc.Master;
                if (component != null)
                {
                    SCEComponent comp = new SCEComponent(component);
                    comp.TransF = component.Placement;
                    componentsList.Add(comp);
                    // Only components whose content has children recurse, and only those end up
                    // with IsSubAssembly set and a non-null ComponentsList.
                    if (component.Content.Components.Count > 0)
                    {
                        CreateConfigRecursively(component, comp);
                    }
                }
            }
        }

        /// <summary>
        /// Marks the parent as a subassembly, gives it its own child list and captures its
        /// children's placements at every depth, walking the part returned by Content.Master.
        /// </summary>
        private void CreateConfigRecursively(Component _componentParent, SCEComponent _scEComponentParent)
        {
            _scEComponentParent.IsSubAssembly = true;
            _scEComponentParent.ComponentsList = new List<SCEComponent>();
            _scEComponentParent.TransF = _componentParent.Placement;
            Part part = _componentParent.Content.Master;

            foreach (IComponent sc in part.Components)
            {
                Component component = sc.Master;
                if (component != null)
                {
                    SCEComponent comp = new SCEComponent(component);
                    comp.TransF = component.Placement;
                    _scEComponentParent.ComponentsList.Add(comp);
                    if (component.Content.Components.Count > 0)
                    {
                        CreateConfigRecursively(component, comp);
                    }
                }
            }

        }

        /// <summary>
        /// Flags each node whose live placement differs from its stored TransF and stores the delta
        /// D = TransF.Inverse * Placement. For example, with stored T and live P, T * D = T * T⁻¹ *
        /// P = P, so right-multiplying the stored matrix by D reproduces the move.
        /// </summary>
        internal void PopulateComponentsToUpdate()
        {
            foreach (SCEComponent comp in componentsList)
            {
                // Any inexact difference counts as a change; only an equal matrix clears the flag.
                if (comp.TransF == comp.SCComponent.Placement)
                {
                    comp.NeedsUpdate = false;
                }
                else
                {
                    comp.NeedsUpdate = true;
                    comp.UpdateDeltaTrans = comp.TransF.Inverse * comp.SCComponent.Placement;
                }
                // Children are checked whether or not the subassembly itself moved.
                if (comp.IsSubAssembly) PopulateComponentsToUpdateRecursively(comp);
            }
        }

        private void PopulateComponentsToUpdateRecursively(SCEComponent _parentComp)
        {
            foreach (SCEComponent comp in _parentComp.ComponentsList)
            {
                if (comp.TransF == comp.SCComponent.Placement)
                {
                    comp.NeedsUpdate = false;
                }
                else
                {
                    comp.NeedsUpdate = true;
                    comp.UpdateDeltaTrans = comp.TransF.Inverse * comp.SCComponent.Placement;
                }
                if (comp.IsSubAssembly) PopulateComponentsToUpdateRecursively(comp);
            }
        }

        /// <summary>
        /// A subassembly's children are visited whether or not the subassembly itself is
        /// flagged, as PopulateComponentsToUpdate flags them.
        /// </summary>
        internal void UpdateConfig()
        {
            foreach (SCEComponent comp in componentsList)
            {
                if (comp.NeedsUpdate)
                {
                    comp.UpdateTransformation();
                }
                if (comp.IsSubAssembly)
                {
                    UpdateConfigRecursively(comp);
                }
            }
        }
        private void UpdateConfigRecursively(SCEComponent _parentComp)
        {
            foreach (SCEComponent comp in _parentComp.ComponentsList)
            {
                if (comp.NeedsUpdate)
                {
                    comp.UpdateTransformation();
                }
                if (comp.IsSubAssembly)
                {
                    UpdateConfigRecursively(comp);
                }
            }
        }

        /// <summary>
        /// Pairs this config's nodes with the earlier config's nodes by index at every level. The
        /// earlier config must have at least as many entries in each list, or the indexer throws.
        /// Its flags and deltas come from its own PopulateComponentsToUpdate run.
        /// </summary>
        internal void UpdateAsPerEarlierConfig(SCEConfig _earlierConfig)
        {
            for (int i = 0; i < componentsList.Count; i++)
            {
                SCEComponent SCEEarlierComp = _earlierConfig.ComponentsList[i];
                SCEComponent SCEComp = componentsList[i];
                if (SCEEarlierComp.NeedsUpdate)
                {
                    // If this config held the earlier stored matrix T, the result is T * T⁻¹ * P =
                    // P, the earlier config's live placement; otherwise the same relative move is
                    // applied on top of this config's matrix.
                    SCEComp.TransF = SCEComp.TransF * SCEEarlierComp.UpdateDeltaTrans;
                }
                if (SCEComp.IsSubAssembly)
                {
                    // Recursion is chosen by this config's node, so the matching earlier node must
                    // also have a child list.
                    UpdateAsPerEarlierConfigRecursively(SCEComp, SCEEarlierComp);
                }
            }
        }

        private void UpdateAsPerEarlierConfigRecursively(SCEComponent _parentComp, SCEComponent _earlierConfigParentComp)
        {
            for (int i = 0; i < _parentComp.ComponentsList.Count; i++)
            {
                SCEComponent SCEEarlierComp = _earlierConfigParentComp.ComponentsList[i];
                SCEComponent SCEComp = _parentComp.ComponentsList[i];
                if (SCEEarlierComp.NeedsUpdate)
                {
                    SCEComp.TransF = SCEComp.TransF * SCEEarlierComp.UpdateDeltaTrans;
                }
                if (SCEComp.IsSubAssembly)
                {
                    UpdateAsPerEarlierConfigRecursively(SCEComp, SCEEarlierComp);
                }
            }
        }

        /// <summary>
        /// Writes every stored TransF back to the live component placements inside one WriteBlock
        /// task. Nothing happens when either the snapshot or the assembly has no components. Any
        /// exception is shown in a message box instead of being rethrown.
        /// </summary>
        internal void Show()
        {
            Part mainPart= scEAssembly.SCAssembly;
            if (componentsList.Count > 0 && mainPart.Components.Count > 0)
            {
                try
                {
                    WriteBlock.ExecuteTask("SCExplode.ShowConfig", delegate
                        {
                            foreach (SCEComponent comp in componentsList)
                            {
                                comp.SCComponent.Placement = comp.TransF;
                                // Recursion here follows the live model's content, not
                                // IsSubAssembly, so the tree must still match the model's
                                // structure.
                                if (comp.SCComponent.Content.Components.Count > 0)
                                {
                                    ShowRecursively(comp);
                                }
                            }
                        });
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Problem with Config Show(): " + ex.ToString());
                }
            }
        }

        private void ShowRecursively(SCEComponent _scEComponentParent)
        {
            foreach (SCEComponent comp in _scEComponentParent.ComponentsList)
            {
                comp.SCComponent.Placement = comp.TransF;                
                if (comp.SCComponent.Content.Components.Count > 0)
                {
                    ShowRecursively(comp);
                }
            }
        }
         
        /// <summary>
        /// Returns an element named after the config with one child per top-level node, in list
        /// order. A leaf becomes Component containing Matrix; a subassembly becomes SubAssy
        /// containing Matrix, then Components. CreateConfigFromXMLNode reads these children back by
        /// that order.
        /// </summary>
        internal System.Xml.XmlElement AddConfigXMLElement(XmlDocument _doc)
        {
            XmlElement xmlelemCreateConfig = _doc.CreateElement(this.name);

            foreach (SCEComponent comp in componentsList)
            {
                if (!comp.IsSubAssembly)
                {
                    XmlElement xmlelemCreateCompMatrix = GetComponentXMLNodeOfMatrix(_doc, comp);
                    xmlelemCreateConfig.AppendChild(xmlelemCreateCompMatrix);
                }
                else
                {
                    XmlElement xmlelemCreateCompMatrix = AddConfigXMLElementRecursively(_doc, comp);
                    xmlelemCreateConfig.AppendChild(xmlelemCreateCompMatrix);
                }
            }
            return xmlelemCreateConfig;
        }


        private XmlElement GetComponentXMLNodeOfMatrix(XmlDocument _doc, SCEComponent _sceComponent)
        {
            XmlElement xmlelemCreateComp = _doc.CreateElement("Component");
            XmlElement xmlelemCreateCompMatrix = GetXMLNodeOfMatrix(_doc, _sceComponent.TransF);
            xmlelemCreateComp.AppendChild(xmlelemCreateCompMatrix);
            return xmlelemCreateComp;
        }

        /// <summary>
        /// Builds the SubAssy element for one subassembly, with its own matrix at child index 0 and
        /// its children, written the same way at any depth, under Components at index 1.
        /// </summary>
        private XmlElement AddConfigXMLElementRecursively(XmlDocument _doc, SCEComponent _scEComponentParent)
        {
            XmlElement xmlelemCreateSubAssy = _doc.CreateElement("SubAssy");
            XmlElement xmlelemCreateSubAssyMatrix = GetXMLNodeOfMatrix(_doc, _scEComponentParent.TransF);
            xmlelemCreateSubAssy.AppendChild(xmlelemCreateSubAssyMatrix);

            XmlElement xmlelemCreateSubAssyComps = _doc.CreateElement("Components");
            xmlelemCreateSubAssy.AppendChild(xmlelemCreateSubAssyComps);

            foreach (SCEComponent comp in _scEComponentParent.ComponentsList)
            {
                if (!comp.IsSubAssembly)
                {
                    XmlElement xmlelemCreateCompMatrix = GetComponentXMLNodeOfMatrix(_doc, comp);
                    xmlelemCreateSubAssyComps.AppendChild(xmlelemCreateCompMatrix);
                }
                else
                {
                    XmlElement xmlelemCreateCompMatrix = AddConfigXMLElementRecursively(_doc, comp);
                    xmlelemCreateSubAssyComps.AppendChild(xmlelemCreateCompMatrix);
                }
            }
            return xmlelemCreateSubAssy;
        }

        /// <summary>
        /// Rebuilds the tree by walking the live assembly and pairing its i-th component that has a
        /// master with the i-th child element. The model's structure must match the one saved. If
        /// the model has more such components than there are elements, ChildNodes[i] returns null
        /// and reading Name throws.
        /// </summary>
        internal void CreateConfigFromXMLNode(XmlNode _xmlNode)
        {
            componentsList = new List<SCEComponent>();
            name = _xmlNode.Name;

            Part mainPart = scEAssembly.SCAssembly;
            SCEComponent comp;
            int i = 0;
            foreach (IComponent sc in mainPart.Components)
            {
                Component component = sc.Master;
                if (component != null)
                {
                    comp = new SCEComponent(component);
                    XmlNode childNode = _xmlNode.ChildNodes[i];
                    // At the top level the element name decides the branch; an element with any
                    // other name leaves TransF unassigned here.
                    if (childNode.Name == "Component")
                    {
                        XmlNode matrixNode = childNode.ChildNodes[0];
                        comp.TransF = GetMatrixFromXMLNode(matrixNode);
                    }
                    else if (childNode.Name == "SubAssy")
                    {
                        // Index 0 is the subassembly's Matrix and index 1 the Components
                        // element written after it.
                        comp.TransF = GetMatrixFromXMLNode(childNode.ChildNodes[0]);
                        XmlNode parentNode = childNode.ChildNodes[1];
                        CreateConfigFromXMLNodeRecursively(component, comp, parentNode);
                    }
                    componentsList.Add(comp);
                    // Only components with a master were written, so only they take an element.
                    i++;
                }
            }
        }

        /// <summary>
        /// At nested levels the live model's content count decides whether a node is a subassembly,
        /// not the element name. Its matrix is always read from child index 0 and its child list
        /// from index 1.
        /// </summary>
        private void CreateConfigFromXMLNodeRecursively(Component _componentParent, SCEComponent _scEComponentParent, XmlNode _parentNode)
        {
            _scEComponentParent.IsSubAssembly = true;
            _scEComponentParent.ComponentsList = new List<SCEComponent>();

            Part part = _componentParent.Content.Master;
            SCEComponent comp;
            int i = 0;
            foreach (IComponent sc in part.Components)
            {
                Component component = sc.Master;
                if (component != null)
                {
                    comp = new SCEComponent(component);

                    XmlNode childNode = _parentNode.ChildNodes[i];
                    XmlNode matrixNode = childNode.ChildNodes[0];
                    comp.TransF = GetMatrixFromXMLNode(matrixNode);
                    _scEComponentParent.ComponentsList.Add(comp);
                    if (component.Content.Components.Count > 0)
                    {
                        XmlNode childrenNode = childNode.ChildNodes[1];
                        CreateConfigFromXMLNodeRecursively(component, comp, childrenNode);
                    }
                    i++;
                }
            }
        }

        private XmlElement GetXMLNodeOfMatrix(XmlDocument _doc, Matrix _matrix)
        {
            XmlElement xmlelemCreateMatrix = _doc.CreateElement("Matrix");

            string strM = _matrix[0, 0] + ";" + _matrix[0, 1] + ";" + _matrix[0, 2] + ";" + _matrix[0, 3] + ":";
            strM = strM + _matrix[1, 0] + ";" + _matrix[1, 1] + ";" + _matrix[1, 2] + ";" + _matrix[1, 3] + ":";
            strM = strM + _matrix[2, 0] + ";" + _matrix[2, 1] + ";" + _matrix[2, 2] + ";" + _matrix[2, 3] + ":";

            xmlelemCreateMatrix.InnerText = strM;

            return xmlelemCreateMatrix;
        }

        private Matrix GetMatrixFromXMLNode(XmlNode _childNode)
        {
            // The trailing ':' produces an empty fourth entry, which is ignored.
            string[] span = _childNode.InnerText.Split(':');
            string[] span1 = span[0].Split(';');
            string[] span2 = span[1].Split(';');
            string[] span3 = span[2].Split(';');
            // Each row yields four values: columns 0 to 2 into the c variables and column 3 into
            // the o variable.
            double c11 = Convert.ToDouble(span1[0]);
            double c21 = Convert.ToDouble(span1[1]);
            double c31 = Convert.ToDouble(span1[2]);
            double o1 = Convert.ToDouble(span1[3]);
            double c12 = Convert.ToDouble(span2[0]);
            double c22 = Convert.ToDouble(span2[1]);
            double c32 = Convert.ToDouble(span2[2]);
            double o2 = Convert.ToDouble(span2[3]);
            double c13 = Convert.ToDouble(span3[0]);
            double c23 = Convert.ToDouble(span3[1]);
            double c33 = Convert.ToDouble(span3[2]);
            double o3 = Convert.ToDouble(span3[3]);
            // The origin comes from column 3, the first frame axis from column 0 and the second
            // from column 1. The stored column 2 values are parsed but unused, so that axis is
            // whatever Frame.Create derives.
            Point point = Point.Create(o1, o2, o3);
            Direction direction = Direction.Create(c21, c22, c23);
            Direction naxis = Direction.Create(c11, c12, c13);
            Frame frame = Frame.Create(point, naxis, direction);
            return Matrix.CreateMapping(frame);
        }

        /// <summary>
        /// Clears NeedsUpdate at every level. UpdateDeltaTrans is left in place, but UpdateConfig
        /// and UpdateAsPerEarlierConfig read it only for flagged nodes.
        /// </summary>
        internal void ResetUpdateData()
        {
            foreach (SCEComponent comp in componentsList)
            {
                comp.NeedsUpdate = false;
                if (comp.IsSubAssembly) ResetUpdateDataRecursively(comp);
            }
        }
        private void ResetUpdateDataRecursively(SCEComponent _sceParentComp)
        {
            foreach (SCEComponent comp in _sceParentComp.ComponentsList)
            {
                comp.NeedsUpdate = false;
                if (comp.IsSubAssembly) ResetUpdateDataRecursively(comp);
            }
        }
    }
}
