/*
 * Checks the views that show inventory and localized data. Each test builds an asset and attaches
 * display components whose events append labels to the shared log, then changes the asset and
 * compares the log or the shown text. Host.Edit sets a named field on an asset, and Saved reads
 * back a written file.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InventoryDisplayTests : Scene
{
    /// <summary>
    /// Wraps an Inventory asset built from the given field values in an InventoryDisplayer, which
    /// is the parent each inventory view here is added under.
    /// </summary>
    InventoryDisplayer Displayer(params (string, object)[] fields) => Add<InventoryDisplayer>(null, ("item", Asset<Inventory>(fields)));

    [Fact]
    public void Vision_forwards_the_count_even_at_zero()
    {
        var displayer = Displayer(("vision", 1));
        Add<DisplayInventoryVision>(displayer, ("visionValueChange", On<IntEvent, int>("vision")));
        displayer.Item.Vision = 0;
        // The view reports the starting count when it is created and again when the count drops to
        // 0, so a zero count is forwarded rather than skipped.
        Assert.Equal(new[] { "vision 1", "vision 0" }, log);
    }

    [Fact]
    public void Vision_path_spends_one_reveal_unless_unlimited()
    {
        var displayer = Displayer(("vision", 1));
        var path = Add<DisplayInventoryVisionPath>(displayer, ("onOwnVision", On("own")), ("onNotOwnVision", On("not own")),
            ("onDisplayVision", On("reveal")), ("onNotDisplayVision", On("no reveal")));
        // With one reveal available, the first call logs own and reveal and spends it. The second
        // logs not own and no reveal, and the spent count is saved as 0.
        path.DisplayVision();
        path.DisplayVision();
        Assert.Contains("\"vision\":0", Saved("inventory.txt"));
        // Once unlimited vision is set, a call reveals again without spending, so the count stays
        // at 0.
        Host.Edit(displayer.Item, "unlimitedVision", true);
        path.DisplayVision();
        Assert.Equal(0, displayer.Item.Vision);
        Assert.Equal(new[] { "own", "reveal", "not own", "no reveal", "own", "reveal" }, log);
    }

    /// <summary>
    /// Shared body for the flag views. Creating the view while the flag is false logs nothing, and
    /// setting the flag logs fired exactly once.
    /// </summary>
    void FiresOnlyWhenSet<T>(string flag, string onSet) where T : InventoryPropertyDisplayer
    {
        var displayer = Displayer();
        Add<T>(displayer, (onSet, On("fired")));
        Assert.Empty(log);
        Host.Edit(displayer.Item, flag, true);
        Assert.Equal(new[] { "fired" }, log);
    }

    [Fact]
    public void Unlimited_vision_fires_only_when_owned() => FiresOnlyWhenSet<DisplayInventoryUnlimitedVision>("unlimitedVision", "onUnlimitedVision");

    [Fact]
    public void No_ads_fires_only_when_ads_are_removed() => FiresOnlyWhenSet<DisplayInventoryNoAds>("noAds", "onNoAds");

    [Fact]
    public void Rate_fires_only_once_rated() => FiresOnlyWhenSet<DisplayInventoryRate>("rate", "onRated");

    [Fact]
    public void Geometry_state_shows_locked_unlocked_and_selected()
    {
        // Geometry 0 is unlocked and geometry 1 is locked. With no selection given, geometry 0 is
        // reported as selected and geometry 1 logs only locked.
        var displayer = Displayer(("geometryUnlocked", new[] { true, false }));
        foreach (var id in new[] { 0, 1 })
            Add<DisplayInventoryGeometryState>(displayer, ("id", id), ("onGeometryUnlocked", On(id + " unlocked")), ("onGeometryLocked", On(id + " locked")),
                ("onGeometrySelected", On(id + " selected")));
        Assert.Equal(new[] { "0 unlocked", "0 selected", "1 locked" }, log);
    }

    [Fact]
    public void Current_geometry_mesh_is_sent_on_display()
    {
        var mesh = new Mesh();
        var onChange = new MeshEvent();
        onChange.AddListener(m => log.Add(m == mesh ? "selected mesh" : "other"));
        // Index 1 is selected, so the event carries the second mesh as soon as the view is added.
        Add<DisplayInventoryCurrentGeometryMesh>(Displayer(("geometryMeshes", new[] { new Mesh(), mesh }), ("geometrySelected", 1)), ("onGeometryChange", onChange));
        Assert.Equal(new[] { "selected mesh" }, log);
    }

    [Fact]
    public void Vision_path_reveals_hidden_steps_one_by_one_and_reset_hides_them()
    {
        var path = Go(null, "path");
        // One step is revealed per 0.5 s of deltaTime, and the three steps are the children of the
        // path object.
        var reveal = With<DisplayVisionPath>(path, ("deltaTime", 0.5f), ("audioSource", With<AudioSource>(path)));
        for (int i = 0; i < 3; i++) Go(reveal, "step");
        path.SetActive(true);
        int Shown() => Enumerable.Range(0, 3).Count(i => path.transform.GetChild(i).gameObject.activeSelf);
        // Display shows the first step at once. One 0.5 s frame shows the second, two more frames
        // show the third, and Reset then hides all three.
        reveal.Display();
        Assert.Equal(1, Shown());
        Frames(1, 0.5f);
        Assert.Equal(2, Shown());
        Frames(2, 0.5f);
        Assert.Equal(3, Shown());
        reveal.Reset();
        Assert.Equal(0, Shown());
    }

    /// <summary>
    /// Three key and text pairs, where the owned key is the one the price label uses once the
    /// product is owned.
    /// </summary>
    static List<Localization.LocalizedText> TextList() => new[] { ("hi", "Salut"), ("bye", "Adieu"), ("owned", "Acquis") }
        .Select(t => new Localization.LocalizedText { key = t.Item1, text = t.Item2 }).ToList();

    Localization Texts() => Asset<Localization>(("texts", TextList()));

    [Fact]
    public void Localized_text_fills_the_format_and_follows_a_new_key()
    {
        // The {0} in the format is filled with the text found for the key, so hi gives
        // <b>Salut</b>, and changing the key redraws the label with Adieu.
        var text = Add<DisplayLocalizedFormattedText>(Add<LocalizationDisplayer>(null, ("item", Texts())), ("key", "hi"), ("text", "<b>{0}</b>"));
        Assert.Equal("<b>Salut</b>", text.GetComponent<Text>().text);
        text.Key("bye");
        Assert.Equal("<b>Adieu</b>", text.GetComponent<Text>().text);
    }

    [Fact]
    public void Price_label_shows_the_store_price_once_ready_and_the_owned_text_once_owned()
    {
        var localization = Texts();
        // The store lists a single product, priced at 0.99.
        Add<IAP>(null, ("products", new List<IAP.Product> { new IAP.Product { id = "noads", price = "0.99" } }));
        var price = Add<DisplayLocalizedIAPPrice>(Add<LocalizationDisplayer>(null, ("item", localization)), ("productId", "noads"), ("key", "hi"), ("key_owned", "owned"));
        var text = price.GetComponent<Text>();
        // Before the store is ready the label shows the key's text, and after two frames it shows
        // the product price.
        Assert.Equal("Salut", text.text);
        Frames(2);
        Assert.Equal("0.99", text.text);
        // After SetOwned and a fresh edit of the texts, the label shows the owned key's text in
        // place of the price.
        price.SetOwned();
        Host.Edit(localization, "texts", TextList());
        Assert.Equal("Acquis", text.text);
    }
}
