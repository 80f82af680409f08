/*
 * Keeps an ordered list of configurations of the active document's main part, builds one
 * transition between each neighbouring pair, and moves components through precomputed placements
 * to animate between them. The configs are saved as XML in a text attribute on the main part and
 * rebuilt from it on construction. Mating conditions that were enabled when the object is created
 * are recorded and turned off. Simulate must run before AnimateForward or AnimateBackward, which
 * index the transitions by the cursor held in currentConfig, currentStep and finalConfig; callers
 * set that cursor through the properties.
 */
using System;
using System.Collections.Generic;
using SpaceClaim.Api.V13;
using SpaceClaim.Api.V13.Display;
using SpaceClaim.Api.V13.Geometry;
using Windows = System.Windows.Forms;
using System.Xml;

namespace SCExplode
{
    class SCEAssembly
    {
        
        // Fields
        Part mainPart;
        /// <summary>
        /// List order is the animation order; every index in this class refers to a position here.
        /// </summary>
        List<SCEConfig> configsList;
        List<SCETransition> transitionsList;
        SCESettings sceSettings;
        bool playForward = true;
        /// <summary>
        /// Animation cursor: the config being left, the step within its transition, and the config
        /// index at which stepping stops.
        /// </summary>
        int currentConfig;
        int currentStep;
        int finalConfig;
        bool hasSimulationData;
        bool isAnimating;
        bool isAlive;
        /// <summary>
        /// Holds only the conditions that were enabled at capture time, so re-enabling later leaves
        /// originally disabled ones untouched.
        /// </summary>
        List<MatingCondition> activeConstraintsList;
        

        #region << Public Methods >>

        // Constructor
        public SCEAssembly()
        {
            mainPart = Window.ActiveWindow.Document.MainPart;
            configsList = new List<SCEConfig>();
            transitionsList = new List<SCETransition>();
            sceSettings = new SCESettings();
            // Must run before EnableActiveConstraints, which walks the list built here.
            PopulateActiveConstraints();
            EnableActiveConstraints(false);
            ReadData();
        }

        // Create Config
        public void CreateConfig()
        {
            SCEConfig configTemp = new SCEConfig(this);
            configTemp.CreateConfig();
            configsList.Add(configTemp);
            // The name uses the count after the add, so the first config becomes Config_1.
            configTemp.DisplayName = "Config_" + configsList.Count.ToString();
        }

        // Insert Config
        public void InsertConfig(int _index)
        {
            try
            {
                SCEConfig configTemp = new SCEConfig(this);
                configTemp.CreateConfig();
                configsList.Insert(_index, configTemp);
                // The name is taken from the entry just before _index, so _index must be at least
                // 1; an out-of-range index lands in the catch below and is shown in a message box.
                configTemp.DisplayName = configsList[_index - 1].DisplayName + "_copy";
            }
            catch (Exception e)
            {
                Windows.MessageBox.Show(e.ToString());
            }

        }

        // Update Config
        internal void UpdateConfig(int _index)
        {
            // store current config in a temp variable, update it, calculate transform for all moving components wrt the updated config
            SCEConfig configTemp = configsList[_index];            
            configTemp.PopulateComponentsToUpdate();
            configTemp.UpdateConfig();

            // Update Configs that exist after this config (this config = updated config);
            if (_index < configsList.Count - 1)
            {
                SCEConfig nextConfig;
                // Every later config is re-derived from the updated one, in list order.
                for (int i = _index+1;i < configsList.Count ; i++)
                {
                    nextConfig = configsList[i];
                    nextConfig.UpdateAsPerEarlierConfig(configTemp);
                }
            }
            // Runs after the loop, once every later config has been given configTemp.
            configTemp.ResetUpdateData();
        }

        // Remove Config
        public void RemoveConfig(int _index)
        {
            try
            {
                // An out-of-range index is ignored without notice.
                configsList.RemoveAt(_index);                
            }
            catch { }
        }

        // Simulate
        public bool Simulate()
        {
            if (configsList.Count == 0) return false;

            // Cleared first so transitions from an earlier run are not mixed with new ones.
            transitionsList.Clear();
            SCEConfig pastConfig, futureConfig;
            SCETransition transition;
            // N configs give N-1 transitions; transition i-1 links config i-1 to config i. A
            // single config returns true with no transitions.
            for (int i = 1; i < configsList.Count; i++)
            {
                pastConfig = configsList[i - 1];
                futureConfig = configsList[i];
                transition = new SCETransition(pastConfig, futureConfig, sceSettings.No_Of_Steps);
                transition.PopulateMovingComponents();
                transitionsList.Add(transition);
            }
            return true;
        }

        // Show Config
        public void ShowConfig()
        {
            configsList[currentConfig].Show();
        }

        #endregion

        #region << Calling Tasks >>
 
        // Show valid moving components for every animation step
        internal AnimationState AnimateForward()
        {
            // Both directions stop when the cursor reaches finalConfig, before any placement is
            // applied.
            if (currentConfig == finalConfig) return AnimationState.Stop;

            // Steps 0 through No_Of_Steps are applied; the next call resets. With No_Of_Steps 10,
            // eleven calls move components and the twelfth moves to the next config and returns
            // Sleep.
            if (currentStep == sceSettings.No_Of_Steps + 1)
            {
                currentStep = 0;
                currentConfig++;
                return AnimationState.Sleep;
            }
            else
            {
                // Forward play uses the transition leaving currentConfig, so currentConfig must be
                // below the transition count.
                SCETransition _transition = transitionsList[currentConfig];

                WriteBlock.ExecuteTask("SCExplode.ShowMovingComponent", delegate
                {
                    foreach (SCEMovingComponent movingComponent in _transition.MovingComponentsList)
                    {
                        // Reads entry currentStep of each component's transform list, so each list
                        // needs at least No_Of_Steps+1 entries.
                        movingComponent.SCComponent.Placement = movingComponent.TransFList[currentStep];
                    }
                }
                    );
                currentStep++;
                return AnimationState.Continue;
            }
        }

        // Show valid moving components for every animation step in reverse
        internal AnimationState AnimateBackward()
        {
            if (currentConfig == finalConfig) return AnimationState.Stop;
            // After step 0 has been applied, the cursor moves to the previous config and starts at
            // its last step.
            if (currentStep == -1)
            {
                currentStep = sceSettings.No_Of_Steps;
                currentConfig--;
                return AnimationState.Sleep;
            }
            else
            {
                // Backward play uses the transition arriving at currentConfig, so currentConfig
                // must be at least 1. Example: currentConfig 2 replays transition 1 from
                // currentStep down to 0, then becomes config 1 at step No_Of_Steps.
                SCETransition _transition = transitionsList[currentConfig - 1];

                WriteBlock.ExecuteTask("SCExplode.ShowMovingComponent", delegate
                {
                    foreach (SCEMovingComponent movingComponent in _transition.MovingComponentsList)
                    {
                        movingComponent.SCComponent.Placement = movingComponent.TransFList[currentStep];
                    }
                }
                    );

                currentStep--;
                return AnimationState.Continue;
            }
            
        }

        // Save data to SC Document for persistence
        internal void SaveData()
        {
            // With no configs, any saved attribute is removed so old configs are not rebuilt on
            // the next load.
            if (configsList.Count == 0)
            {
                string _documentXML;
                bool existingData = mainPart.TryGetTextAttribute("SCExplode.SCExplodeConfigs", out _documentXML);
                if (existingData)
                {
                    WriteBlock.ExecuteTask("SCExplode.RemoveConfigs", delegate
                    {
                        mainPart.RemoveTextAttribute("SCExplode.SCExplodeConfigs");
                    }
                        );
                }
            }
            else
            {
                // Layout is a declaration, an SCExplodeConfigs root, then a Configs element
                // holding one child per config; ReadData depends on Configs being the root's first
                // child.
                XmlDocument doc = new XmlDocument();
                XmlDeclaration xmldecl = doc.CreateXmlDeclaration("1.0", null, null);
                doc.AppendChild(xmldecl);
                XmlElement documentElement = doc.CreateElement("SCExplodeConfigs");
                doc.AppendChild(documentElement);

                XmlElement configsElement = GetConfigsXMLElement(doc, documentElement);
                documentElement.AppendChild(configsElement);

                string _documentXML = doc.OuterXml;

                // The document change is wrapped in a write task, as are the other attribute and
                // placement changes here.
                WriteBlock.ExecuteTask("SCExplode.SaveConfigs", delegate
                {
                    mainPart.SetTextAttribute("SCExplode.SCExplodeConfigs", _documentXML);
                }
                    );
            }
        }

        // master function to create the whole XML element
        private XmlElement GetConfigsXMLElement(XmlDocument _doc, XmlElement _documentElement)
        {
            XmlElement _configsXMLElement = _doc.CreateElement("Configs");

            // Children are added in list order, which ReadData restores on reload.
            foreach (SCEConfig _config in configsList)
            {
                XmlElement _configXMLElement = _config.AddConfigXMLElement(_doc);
                _configsXMLElement.AppendChild(_configXMLElement);
            }

            return _configsXMLElement;
        }

        // Read saved data
        internal void ReadData()
        {
            try
            {
                string _docString;
                bool existingData = mainPart.TryGetTextAttribute("SCExplode.SCExplodeConfigs", out _docString);
                if (existingData) // read & rebuild the configs                
                {
                    XmlDocument docXML = new XmlDocument();
                    docXML.LoadXml(_docString);

                    // Takes the root's first child as the Configs element written by SaveData.
                    XmlNode configsNode = docXML.DocumentElement.FirstChild;

                    if (configsNode.ChildNodes.Count == 0) return;

                    foreach (XmlNode configXML in configsNode.ChildNodes)
                    {
                        // Each node is appended, so configs already in the list stay in front of
                        // the loaded ones.
                        CreateConfigFromXMLNode(configXML);
                    }
                }
            }
            catch (Exception e)
            {
                // A parse or rebuild failure is only shown; configs rebuilt before the failure
                // stay in the list.
                Windows.MessageBox.Show(e.ToString());
            }
        }

        public void CreateConfigFromXMLNode(XmlNode _xmlNode)
        {
            SCEConfig config = new SCEConfig(this);
            config.CreateConfigFromXMLNode(_xmlNode);
            configsList.Add(config);
        }

        internal void PopulateActiveConstraints()
        {
            activeConstraintsList = new List<MatingCondition>();
            // Called again, this replaces the list with a new snapshot of the currently enabled
            // conditions.
            foreach (MatingCondition matingCondition in mainPart.MatingConditions)
            {
                if (matingCondition.IsEnabled) activeConstraintsList.Add(matingCondition);
            }
        }

        internal void EnableActiveConstraints(bool _enabled)
        {
            // Changes only the recorded conditions.
            foreach (MatingCondition matingCondition in activeConstraintsList)
                matingCondition.IsEnabled = _enabled;
        }

        #endregion

        #region << Properties >>

        // SC Part
        public Part SCAssembly
        {
            get { return mainPart; }
            set { mainPart = value; }
        }

        // Configs list
        public List<SCEConfig> ConfigsList
        {
            get { return configsList; }
            // Replacing the list does not rebuild transitionsList; Simulate must run again.
            set { configsList = value; }
        }

        // Transitions list
        public List<SCETransition> TransitionsList
        {
            get { return transitionsList; }
            set { transitionsList = value; }
        }

        // SCE Settings
        public SCESettings SCESettings
        {
            get { return sceSettings; }
            set { sceSettings = value; }
        }

        // Simulation direction
        public bool PlayForward
        {
            get { return playForward; }
            set { playForward = value; }
        }

        //Current Config
        public int CurrentConfig
        {
            get { return currentConfig; }
            set { currentConfig = value; }
        }

        //Current Step
        public int CurrentStep
        {
            get { return currentStep; }
            set { currentStep = value; }
        }

        //Last Config
        public int FinalConfig
        {
            // Target index for both directions; stepping stops when currentConfig equals it.
            get { return finalConfig; }
            set { finalConfig = value; }
        }

        // Has Simulation data
        public bool HasSimulationData
        {
            get { return hasSimulationData; }
            set { hasSimulationData = value; }
        }

        // IsAnimating
        public bool IsAnimating
        {
            get { return isAnimating; }
            set { isAnimating = value; }
        }

        // IsAlive
        public bool IsAlive
        {
            get { return isAlive; }
            set { isAlive = value; }
        }


        #endregion
    }
}
