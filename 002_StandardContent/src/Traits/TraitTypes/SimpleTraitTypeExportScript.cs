/*
 * Shared export script for trait types that need only a type name and a number. Run writes the
 * trait_type tuning enum first and then the SimData value. If another type component has already
 * set trait_type, an error is logged and the new value still overwrites it.
 */
using Constructor.Scripts;
using Constructor.Tuning;

namespace StandardContent.Traits.TraitTypes;

public class SimpleTraitTypeExportScript : ExportScript
{
    public SimpleTraitTypeExportScript(string typeTuning, ulong typeSimData)
    {
        TypeTuning = typeTuning;
        TypeSimData = typeSimData;
    }
    
    public ulong TypeSimData { get; set; }
    public string TypeTuning { get; set; }

    protected override void Run()
    {
        ExportTuning();
        ExportSimData();
    }
        
    private void ExportSimData()
    {
        SimDataHandler.Write(0xf0, TypeSimData);
    }

    private void ExportTuning()
    {
        if (Tuning.IsTunableSet("trait_type"))
        {
            ExportManager.Current.LogError(Compo, $"There are multiple trait type components for {Compo.GetParentElement().Label}. Please remove or uncheck ones you don't want to use.");
        }
            
        Tuning.Set<TunableEnum>("trait_type", TypeTuning);
    }
}
