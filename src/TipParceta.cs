/// <summary>
/// Forty int-backed values numbered 0 to 39 in declaration order, in rows of four: Normalno,
/// Krivina, Pojedeno, PojedenoKrivina, Glava, GlavaPojedeno, Rep, then PraznoPolje, Hrana and the
/// HranaSpec pairs.
/// </summary>
public enum TipParceta : int
{
	NormalnoLevo, NormalnoDesno, NormalnoGore, NormalnoDole,
	Krivina1, Krivina2, Krivina3, Krivina4,
	PojedenoLevo, PojedenoDesno, PojedenoGore, PojedenoDole,
	PojedenoKrivina1, PojedenoKrivina2, PojedenoKrivina3, PojedenoKrivina4,
	GlavaDesno, GlavaLevo, GlavaGore, GlavaDole,
	GlavaPojedenoDesno, GlavaPojedenoLevo, GlavaPojedenoGore, GlavaPojedenoDole,
	RepDesno, RepLevo, RepGore, RepDole,
	PraznoPolje, Hrana, HranaSpec1Levo, HranaSpec1Desno,
	HranaSpec2Levo, HranaSpec2Desno, HranaSpec3Levo, HranaSpec3Desno,
	HranaSpec4Levo, HranaSpec4Desno, HranaSpec5Levo, HranaSpec5Desno
};
