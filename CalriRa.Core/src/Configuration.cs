using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace CalriRa.Core
{
    /// <summary>
    /// The wizard's steps, each created from the type that productsConfig's steps element names, and
    /// the product plug-in. A step's mode says in which sequence it is taken: "install", "update",
    /// both when it has none, or "side" for a step that only another step opens.
    /// </summary>
    public class StepsConfig
    {
        private readonly List<KeyValuePair<string, IWizardStep>> steps = new List<KeyValuePair<string, IWizardStep>>();
        private readonly Dictionary<IWizardStep, string> modes = new Dictionary<IWizardStep, string>();

        public StepsConfig(XElement stepsConfig)
        {
            foreach (XElement step in stepsConfig.Elements("step"))
            {
                IWizardStep wizardStep = (IWizardStep)Activator.CreateInstance(Type.GetType(step.Attribute("type").Value, true));
                steps.Add(new KeyValuePair<string, IWizardStep>(step.Attribute("name").Value, wizardStep));
                modes.Add(wizardStep, XmlHelper.GetXmlAttribute(step, "mode", string.Empty));
            }

            string productOperations = XmlHelper.GetXmlAttribute(stepsConfig, "productOperations", string.Empty);
            if (productOperations.Length > 0)
            {
                ProductOperations = (IProductOperations)Activator.CreateInstance(Type.GetType(productOperations, true));
            }
        }

        /// <summary>
        /// The product plug-in, or null when the configuration names none.
        /// </summary>
        public IProductOperations ProductOperations { get; private set; }

        public IEnumerable<IWizardStep> Steps
        {
            get { return steps.Select(s => s.Value); }
        }

        public IWizardStep GetStepByName(string name)
        {
            return steps.First(s => s.Key == name).Value;
        }

        /// <summary>
        /// The steps that Next and Previous go through, in order.
        /// </summary>
        public IList<IWizardStep> GetSequence(bool updateMode)
        {
            string mode = updateMode ? "update" : "install";
            return Steps.Where(s => modes[s].Length == 0 || modes[s] == mode).ToList();
        }
    }

    /// <summary>
    /// Fonts, colours, names and links from productsConfig's branding element.
    /// </summary>
    public class BrandingConfig
    {
        private readonly XElement branding;

        public BrandingConfig(XElement branding)
        {
            this.branding = branding;
        }

        public string ProductName { get { return Text("productName"); } }
        public string PackageName { get { return Text("packageName"); } }
        public string FaqURL { get { return Text("faqURL"); } }
        public string ManualURL { get { return Text("manualURL"); } }
        public string HeaderFontName { get { return Text("headerFontName"); } }
        public float HeaderFontSize { get { return Size("headerFontSize"); } }
        public Color HeaderFontColor { get { return Colour("headerFontColor"); } }
        public string BaseElementsFontName { get { return Text("baseElementsFontName"); } }
        public float BaseElementsFontSize { get { return Size("baseElementsFontSize"); } }
        public Color BaseElementsFontColor { get { return Colour("baseElementsFontColor"); } }
        public string HighlightElementsFontName { get { return Text("highlightElementsFontName"); } }
        public Color HighlightElementsFontColor { get { return Colour("highlightElementsFontColor"); } }
        public Color HighlightActiveBackColor { get { return Colour("highlightActiveBackColor"); } }

        private string Text(string name)
        {
            return XmlHelper.GetXmlAttribute(branding, name, string.Empty);
        }

        private float Size(string name)
        {
            return float.Parse(Text(name), CultureInfo.InvariantCulture);
        }

        private Color Colour(string name)
        {
            return ColorTranslator.FromHtml(Text(name));
        }
    }

    /// <summary>
    /// Values, such as file names, that productsConfig's dynamicResources element gives each resource.
    /// </summary>
    public class DynamicResourcesConfig
    {
        private readonly XElement dynamicResources;

        public DynamicResourcesConfig(XElement dynamicResources)
        {
            this.dynamicResources = dynamicResources;
        }

        public string GetResource(string name)
        {
            return dynamicResources.Elements("resource").Where(r => (string)r.Attribute("name") == name).Select(r => (string)r.Attribute("value")).FirstOrDefault();
        }
    }

    public static class XmlHelper
    {
        /// <summary>
        /// The attribute's value, or defaultValue when the element has no such attribute.
        /// </summary>
        public static string GetXmlAttribute(XElement element, string name, string defaultValue)
        {
            XAttribute attribute = element.Attribute(name);
            return attribute == null ? defaultValue : attribute.Value;
        }
    }

    /// <summary>
    /// The install types (DCManager.InstallType) whose installations keep a copy of the setup in the
    /// installation folder, so that it can update them later.
    /// </summary>
    public static class InstallationType
    {
        public const int UpdatePackage = Constants.InstallRede;
        public const int UpdateMaintenance = Constants.InstallMonoposto;
    }
}
