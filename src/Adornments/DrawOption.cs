namespace DravoTec.NetIEClient.Adornments
{
  /// <summary>
  /// Option01 through Option09 are single bits from 0x100 upward. Option11 through Option37 fit in
  /// the low byte, below those bits.
  /// </summary>
  internal enum DrawOption
  {
    Option01 = 0x0100,
    Option02 = 0x0200,
    Option03 = 0x0400,
    Option04 = 0x0800,
    Option05 = 0x1000,
    Option06 = 0x2000,
    Option07 = 0x4000,
    Option08 = 0x8000,
    Option09 = 0x00010000,
    /// <summary>
    /// 130816 is 0x1FF00, the union of Option01 through Option09, and can serve as a mask for those
    /// bits.
    /// </summary>
    Option10 = 130816,

    Option11 = 1,
    Option12 = 2,
    Option13 = 3,
    Option14 = 4,
    Option15 = 5,
    Option16 = 6,
    Option17 = 7,
    Option18 = 8,
    Option19 = 9,
    Option20 = 10,
    Option21 = 11,
    Option22 = 12,
    Option23 = 13,
    Option24 = 14,
    Option25 = 15,
    Option26 = 16,

    Option27 = 17,
    Option28 = 18,
    Option29 = 19,
    Option30 = 20,
    Option31 = 21,
    Option32 = 22,
    Option33 = 23,
    Option34 = 24,
    Option35 = 25,
    Option36 = 26,
    Option37 = 31,

    Option38 = 4353,
    Option39 = 41218,
    Option40 = 16643,
    Option41 = 6660,

    Option42 = 18949,
    Option43 = 5126,
    Option44 = 41991,
    Option45 = 17416,

    Option46 = 2057,
    Option47 = 2058,
    Option48 = 2059,

    Option49 = 32780,
    Option50 = 32781,
    Option51 = 32782,

    Option52 = 69903,

    Option53 = 82193,
    Option54 = 70676,

    Option55 = 82966,
    Option56 = 106768,

    Option57 = 72210,
    Option58 = 84499,

    Option59 = 107541,

    Option60 = 4375,
    Option61 = 16664,
    Option62 = 5145,

    Option63 = 17434
  }
}
