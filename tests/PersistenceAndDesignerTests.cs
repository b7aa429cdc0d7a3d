/*
 * Checks that each adornment writes its properties to a PersistBag and reads them back, that
 * loading from an empty bag resets them to their defaults, that the type converters give
 * InstanceDescriptors that rebuild equal objects, and that the designer descriptions are filled
 * in.
 */
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using DravoTec.NetIEClient.Adornments;
using DravoTec.NetIEClient.Internal;
using DravoTec.NetIEClient.Stubs;
using Xunit;

namespace DravoTec.NetIEClient.Tests
{
  public class PersistenceAndDesignerTests
  {
    /// <summary>
    /// saved writes every value into the bag; the bag then switches to loading and loaded reads the
    /// same names back. loaded is a default-constructed instance, so any value that matches must
    /// have come from the bag.
    /// </summary>
    static T RoundTrip<T>(T saved, T loaded) where T : IPersistable
    {
      PersistBag bag = new PersistBag { Saving = true };
      saved.Serialize(true, bag);
      bag.Saving = false;
      loaded.Serialize(false, bag);
      return loaded;
    }

    /// <summary>
    /// Asks the value's TypeConverter for an InstanceDescriptor and invokes it, building a new
    /// object from the member it describes.
    /// </summary>
    static object Rebuild(object value)
    {
      InstanceDescriptor d = (InstanceDescriptor)TypeDescriptor.GetConverter(value)
        .ConvertTo(value, typeof(InstanceDescriptor));
      return d.Invoke();
    }

    [Fact]
    public void SerializeSavesAndRestoresEachAdornment()
    {
      // The restored border is drawn as well as inspected, to show that the loaded type really
      // takes effect.
      ImageBorder border = RoundTrip(new ImageBorder(ImageBorderType.Gel, Color.Red), new ImageBorder());
      Assert.Equal(ImageBorderType.Gel, border.Type);
      Assert.Equal(Color.Red, border.Color);
      using (Canvas c = new Canvas())
      {
        c.Draw(border, AdornmentItem.Clear, new Rectangle(0, 0, 60, 40));
        // The Gel band is 8 pixels on each side: 60 by 40 gives 2400 pixels, less the 44 by 24
        // inside (1056), leaves 1344 red pixels.
        Assert.Equal(60 * 40 - 44 * 24, c.Count(Color.Red));
      }

      GradientBackground gb = new GradientBackground(GradientType.Radial);
      gb.Angle = 30;
      gb.EffectArea = 50;
      gb.Colors.Add(Color.Red);
      gb.Colors.Add(Color.Blue);
      gb.Position.Add(0.5f);
      gb.Factor.Add(0.25f);
      GradientBackground g2 = RoundTrip(gb, new GradientBackground());
      // All seven values go into one array, so a failing run reports every field at once.
      Assert.Equal(new object[] { GradientType.Radial, 30f, 50, Color.Red, Color.Blue, 0.5f, 0.25f },
        new object[] { g2.Type, g2.Angle, g2.EffectArea, g2.ColorFrom, g2.ColorTo, g2.Position[0], g2.Factor[0] });

      Bitmap picture = new Bitmap(4, 4);
      ImageBackground ib = new ImageBackground(picture);
      ib.Mode = ImageMode.Watermark;
      ib.BackColor = Color.Lime;
      ImageBackground i2 = RoundTrip(ib, new ImageBackground());
      // PersistBag keeps the object itself, so the same Bitmap instance must come back.
      Assert.Equal(new object[] { ImageMode.Watermark, picture, Color.Lime }, new object[] { i2.Mode, i2.Image, i2.BackColor });
    }

    [Fact]
    public void LoadingFromAnEmptyBagGivesTheDefaults()
    {
      PersistBag bag = new PersistBag();
      // The constructor values are set on purpose so that loading has to overwrite them.
      ImageBorder border = new ImageBorder(ImageBorderType.Gel, Color.Red);
      ((IPersistable)border).Serialize(false, bag);
      // An empty bag returns each default the adornment passes in, which replaces Gel and Red.
      Assert.Equal(ImageBorderType.RoundedShadow, border.Type);
      // The colour loads as Color.Empty, PersistBag's default, so nothing is left to serialize.
      Assert.False(border.ShouldSerializeColor());

      GradientBackground gb = new GradientBackground(GradientType.Radial);
      gb.Angle = 30;
      ((IPersistable)gb).Serialize(false, bag);
      // The gradient defaults are Vertical, an angle of 45 and an effect area of 20, which replace
      // Radial and 30.
      Assert.Equal(new object[] { GradientType.Vertical, 45f, 20 }, new object[] { gb.Type, gb.Angle, gb.EffectArea });
    }

    [Fact]
    public void TheConvertersRebuildAnEqualAdornment()
    {
      Assert.Equal(ImageBorderType.Aqua, ((ImageBorder)Rebuild(new ImageBorder(ImageBorderType.Aqua))).Type);

      // Built without a colour, the rebuilt border must keep an empty colour and not gain a
      // default one.
      SimpleBorder plain = (SimpleBorder)Rebuild(new SimpleBorder(SimpleBorderType.Etched));
      Assert.Equal(SimpleBorderType.Etched, plain.Type);
      Assert.True(plain.Color.IsEmpty);
      SimpleBorder coloured = (SimpleBorder)Rebuild(new SimpleBorder(SimpleBorderType.Bump, Color.Red));
      Assert.Equal(SimpleBorderType.Bump, coloured.Type);
      Assert.Equal(Color.Red, coloured.Color);

      InstanceDescriptor d = (InstanceDescriptor)TypeDescriptor.GetConverter(typeof(GradientBackground))
        .ConvertTo(new GradientBackground(), typeof(InstanceDescriptor));
      // IsComplete is false because the constructor call alone does not describe the whole object.
      Assert.False(d.IsComplete);
      Assert.Equal(GradientType.Vertical, ((GradientBackground)d.Invoke()).Type);
      Assert.IsType<ImageBackground>(Rebuild(new ImageBackground()));
      Assert.IsType<SolidBackground>(Rebuild(new SolidBackground(Color.Red)));
    }

    [Fact]
    public void EachDescribedPropertyShowsItsDescription()
    {
      PropertyDescriptorCollection border = TypeDescriptor.GetProperties(typeof(ImageBorder));
      PropertyDescriptorCollection gradient = TypeDescriptor.GetProperties(typeof(GradientBackground));
      PropertyDescriptorCollection image = TypeDescriptor.GetProperties(typeof(ImageBackground));
      Assert.Equal("The stock image border drawn around the frame.", border["Type"].Description);
      Assert.Equal("The image painted as the background.", image["Image"].Description);
      // These properties are checked only for a non-empty description, not for its exact wording.
      PropertyDescriptor[] described = { border["Color"], gradient["ColorFrom"], gradient["ColorTo"],
        gradient["Angle"], gradient["Type"], image["Mode"], image["BackColor"] };
      foreach (PropertyDescriptor p in described)
      {
        Assert.NotEmpty(p.Description);
        // A description must not begin with, or contain, the owning type's name followed by a dot.
        Assert.DoesNotContain(p.ComponentType.Name + ".", p.Description);
      }
    }
  }
}
