/*
 * Keeps per-instance int, float, double, string and bool values and rewrites them in place through
 * thirty parameterless methods. Each method reads and overwrites fields using arithmetic,
 * concatenation, string.Format, constants and conditional bool flips. Seven properties read and
 * write existing fields instead of storage of their own, so writing a property or its field
 * changes the same value. Nothing is returned, so results live only in the fields and depend on
 * which methods run and in what order. Integer divisors and format strings come from field values,
 * so some calls throw when that state is zero or null.
 */
using UnityEngine;
using System.Collections.Generic; using UnityEngine.UI;
using System.Security.Cryptography;

internal class ValueMixer {
	private string textA;
	public int countA;
	public double amountA;
	private double amountB;
	private float factorA;
	public int countB;
	public string textB;
	private bool flagA;
	private bool flagB;
	public double amountC;
	private float factorB;
	public double amountD;
	private bool flagC;
	private float factorC;
	private double amountE;
	public float factorD;
	private int countC;
	public string textC;
	private float factorE;
	public double amountF;
	public int countD;
	private double amountG;
	private double amountH;
	public float factorF;
	private float factorG;
	public string textD;
	public float factorH;
	public bool flagD;
	private double amountI;
	private double amountJ;
	/// <summary>
	/// The constructor sets nothing, so every number starts at zero, every string at null and every
	/// bool at false.
	/// </summary>
	public ValueMixer () {
	}
	/// <summary>
	/// Shares storage with the public field countA.
	/// </summary>
	public int PrimaryCount {
		get {
			return countA;
		}
		set {
			countA = value;
		}
	}
	/// <summary>
	/// Each auto-property like this one has hidden storage that starts at 0.
	/// </summary>
	public int ValueA {
		get;
		set;
	}
	/// <summary>
	/// Shares storage with factorB.
	/// </summary>
	public float PrimaryFactor {
		get {
			return factorB;
		}
		set {
			factorB = value;
		}
	}
	public int ValueB {
		get;
		set;
	}
	public int ValueC {
		get;
		set;
	}
	/// <summary>
	/// Shares storage with factorE, so writing either name changes both.
	/// </summary>
	public float SecondaryFactor {
		get {
			return factorE;
		}
		set {
			factorE = value;
		}
	}
	public int ValueD {
		get;
		set;
	}
	public int ValueE {
		get;
		set;
	}
	public int ValueF {
		get;
		set;
	}
	public int ValueG {
		get;
		set;
	}
	public int ValueH {
		get;
		set;
	}
	public int ValueI {
		get;
		set;
	}
	public int ValueJ {
		get;
		set;
	}
	/// <summary>
	/// Shares storage with amountA.
	/// </summary>
	public double PrimaryAmount {
		get {
			return amountA;
		}
		set {
			amountA = value;
		}
	}
	public int ValueK {
		get;
		set;
	}
	public int ValueL {
		get;
		set;
	}
	public int ValueM {
		get;
		set;
	}
	public int ValueN {
		get;
		set;
	}
	public int ValueO {
		get;
		set;
	}
	public int ValueP {
		get;
		set;
	}
	/// <summary>
	/// Shares storage with textB, so both names read the same string.
	/// </summary>
	public string PrimaryText {
		get {
			return textB;
		}
		set {
			textB = value;
		}
	}
	public int ValueQ {
		get;
		set;
	}
	/// <summary>
	/// Shares storage with countB.
	/// </summary>
	public int SecondaryCount {
		get {
			return countB;
		}
		set {
			countB = value;
		}
	}
	public int ValueR {
		get;
		set;
	}
	public int ValueS {
		get;
		set;
	}
	public int ValueT {
		get;
		set;
	}
	public int ValueU {
		get;
		set;
	}
	public int ValueV {
		get;
		set;
	}
	public int ValueW {
		get;
		set;
	}
	/// <summary>
	/// Shares storage with flagD, so a test like IsActive &amp;&amp; flagD checks a single bool.
	/// </summary>
	public bool IsActive {
		get {
			return flagD;
		}
		set {
			flagD = value;
		}
	}
	public void Shuffle01 () {
		ValueK = ValueG * ValueS;
		PrimaryText = PrimaryText;
		PrimaryText = PrimaryText;
		// Float division by zero does not throw; it yields infinity or NaN.
		factorH = PrimaryFactor / factorA;
		// Integer division truncates toward zero, so SecondaryCount 7 and ValueO 2 give 3. A
		// ValueO of zero throws DivideByZeroException.
		countA = SecondaryCount / ValueO;
		factorE = factorA / factorE;
		if (IsActive && flagD) {
			flagB = !flagB;
		}
		factorH = 3943f;
		SecondaryFactor = 2935f;
		factorC = 622f;
		factorG = factorC / PrimaryFactor;
		textC = textC + textC;
		// flagB ends equal to flagD, whatever the flip above did.
		flagB = IsActive || IsActive;
	}
	public void Shuffle02 () {
		factorF = factorH / factorG;
		factorC = 7601f;
		factorB = 348f;
		factorD = 9565f;
		// textA is the format string, so a null textA throws ArgumentNullException and malformed
		// braces throw FormatException.
		PrimaryText = string.Format (textA, textD);
		factorG = factorE * factorA;
		flagD = IsActive || flagA;
		PrimaryAmount = amountH / amountE;
		// Adds a running sum to ValueE: with ValueN 0 and ValueO 3, ValueE gains 1+2+3=6.
		// Unchecked int overflow wraps.
		for (int i = 0; i < ValueO; i++) {
			ValueN++;
			ValueE += ValueN;
		}
		ValueR = 24904;
		ValueC = 70327;
		ValueC = 8741;
		textB = textA + textB;
		// Clears flagD if it was true. If only flagC was true, flagD becomes true.
		if (flagC || IsActive) {
			IsActive = !IsActive;
		}
	}
	public void Shuffle03 () {
		flagC = flagC && flagB;
		ValueE = ValueG + ValueL;
		factorC = 7127f;
		factorH = 3277f;
		factorA = 3209f;
		textD = textB;
		PrimaryText = textB;
		// textB was just assigned to itself, so this doubles it: "ab" gives "abab".
		textD = textB + PrimaryText;
		factorE = PrimaryFactor / factorE;
		flagB = flagD && flagB;
		factorF = PrimaryFactor;
		factorH = PrimaryFactor;
		PrimaryText = textB + textA;
		if (IsActive) {
			flagA = !flagA;
		}
	}
	public void Shuffle04 () {
		factorA = factorG * factorG;
		textC = textD;
		textA = textD;
		ValueN = ValueF - PrimaryCount;
		// Runs countC times, adding successive values of ValueM to ValueB.
		for (int i = 0; i < countC; i++) {
			ValueM++;
			ValueB += ValueM;
		}
		factorH = PrimaryFactor * SecondaryFactor;
		// A countD of zero throws DivideByZeroException.
		ValueT = ValueD / countD;
		factorG = factorB / factorG;
		if (IsActive) {
			flagD = !flagB;
		}
		textA = textC + textC;
		// factorE ends at 5151, because SecondaryFactor below writes the same storage.
		factorE = 6649f;
		factorA = 1691f;
		SecondaryFactor = 5151f;
	}
	public void Shuffle05 () {
		PrimaryText = string.Format (textC, textB);
		if (flagB && IsActive) {
			flagA = !flagA;
		}
		textB = textA;
		PrimaryText = textA;
		PrimaryFactor = factorA;
		PrimaryFactor = factorA;
		// PrimaryText equals textA here, so textB becomes textD formatted with textA.
		textB = string.Format (textD, PrimaryText);
		countD = 24278;
		SecondaryCount = 19828;
		ValueV = 8561;
		if (flagC || flagB) {
			flagB = !flagB;
		}
		textC = textA + textD;
		ValueI = ValueD * ValueW;
		amountJ = amountJ / amountB;
	}
	public void Shuffle06 () {
		factorF = 8875f;
		factorA = 7778f;
		SecondaryFactor = 6164f;
		factorA = factorA + factorB;
		// With countC 0 and countA 3, countC steps 1, 2, 3 and countD gains 6. countA is only
		// reset after this loop has read it.
		for (int i = 0; i < countA; i++) {
			countC++;
			countD += countC;
		}
		ValueU = SecondaryCount - ValueH;
		SecondaryFactor = factorA + factorG;
		ValueF = 37257;
		ValueT = 36238;
		countA = 29487;
		// Together with the line below, amountJ ends amountC plus twice amountA: with 1 and 2 that
		// is 5.
		amountJ = amountC + PrimaryAmount;
		flagD = IsActive || flagA;
		amountI = amountC / amountB;
		amountJ = amountJ + PrimaryAmount;
	}
	public void Shuffle07 () {
		ValueV = ValueQ * ValueL;
		countA = ValueU / ValueR;
		countD = countD - ValueA;
		// When flagA is true it becomes false. When only flagB is true, flagA becomes true.
		if (flagB || flagA) {
			flagA = !flagA;
		}
		amountD = amountH;
		amountD = amountH;
		if (flagC && IsActive) {
			flagB = !flagB;
		}
		ValueL = 17048;
		ValueF = 7847;
		countD = 66287;
		factorE = factorC;
		factorA = factorC;
		ValueK = ValueT * ValueB;
		amountG = amountE / amountF;
	}
	public void Shuffle08 () {
		PrimaryAmount = amountB - PrimaryAmount;
		textB = textC + textC;
		PrimaryAmount = amountG;
		// amountA is PrimaryAmount, so the next line subtracts amountG from amountC. amountA ends
		// at 9901 after the constants below.
		amountA = amountG;
		amountD = amountC - amountA;
		ValueH = ValueC * ValueR;
		amountA = 1638d;
		PrimaryAmount = 9901d;
		amountC = 2480d;
		// SecondaryCount is countB, so each pass raises countB and adds it to ValueT.
		for (int i = 0; i < countD; i++) {
			SecondaryCount++;
			ValueT += SecondaryCount;
		}
		ValueK = ValueM - PrimaryCount;
		amountH = amountG / amountC;
		if (flagA && IsActive) {
			flagC = !flagC;
		}
	}
	public void Shuffle09 () {
		textA = string.Format (PrimaryText, PrimaryText);
		PrimaryFactor = factorF / SecondaryFactor;
		amountI = PrimaryAmount * amountD;
		textD = string.Format (textA, textB);
		factorC = factorF;
		factorD = factorF;
		amountF = amountH + amountE;
		ValueP = ValueN;
		countB = ValueN;
		// Gives 1 for any nonzero finite amountA. Zero or infinity gives NaN.
		amountC = PrimaryAmount / PrimaryAmount;
		textC = string.Format (textA, textC);
		factorF = factorH / factorB;
	}
	public void Shuffle10 () {
		countC = ValueE + SecondaryCount;
		if (IsActive) {
			flagA = !flagD;
		}
		PrimaryAmount = amountI * amountH;
		ValueO = 67773;
		ValueT = 24321;
		ValueT = 37386;
		flagC = flagD && flagC;
		factorF = factorG * factorG;
		ValueD = ValueU - ValueM;
		if (flagB) {
			flagB = !flagA;
		}
		ValueG = ValueC - ValueL;
		amountC = 8204d;
		amountG = 4164d;
		// PrimaryAmount ends at 5114, replacing the product computed above.
		PrimaryAmount = 5114d;
	}
	public void Shuffle11 () {
		amountF = amountJ - amountF;
		PrimaryAmount = amountC * amountD;
		factorG = factorD - factorF;
		if (IsActive) {
			flagD = !flagA;
		}
		amountB = amountE / amountI;
		PrimaryText = textA;
		textD = textA;
		// Writes textC formatted with textA into textB, which the final line then prefixes with
		// textC.
		PrimaryText = string.Format (textC, PrimaryText);
		textD = string.Format (PrimaryText, textC);
		// A countB of zero throws DivideByZeroException.
		ValueQ = countA / countB;
		PrimaryText = textC + textB;
	}
	public void Shuffle12 () {
		textC = PrimaryText;
		textA = PrimaryText;
		flagB = IsActive || flagB;
		textD = PrimaryText;
		textA = PrimaryText;
		ValueV = ValueF * SecondaryCount;
		if (flagB || flagC) {
			flagC = !flagC;
		}
		textC = textB;
		textC = textB;
		factorH = factorF * factorA;
		// textD and textA both still hold textB's value from entry, so textB doubles: "x" gives
		// "xx".
		textB = textD + textA;
		if (flagC) {
			flagB = !flagA;
		}
		amountA = amountD * amountG;
	}
	public void Shuffle13 ()
	{
		// flagD ends false: this clears it if set, and nothing before the second identical check
		// sets it true again.
		if (IsActive || IsActive) {
			IsActive = !IsActive;
		}
		textA = PrimaryText;
		textD = PrimaryText;
		SecondaryCount = ValueS - ValueP;
		PrimaryText = textD;
		textC = textD;
		amountI = amountF * amountE;
		PrimaryAmount = 2634d;
		amountF = 5386d;
		amountH = 1160d;
		flagD = flagD && flagD;
		textB = string.Format (PrimaryText, textD);
		if (IsActive || IsActive) {
			IsActive = !IsActive;
		}
		factorF = factorH;
		factorF = factorH;
	}
	public void Shuffle14 () {
		amountH = amountC;
		amountC = amountC;
		if (flagD) {
			// Sets flagC only when flagD is true. The assignment below then makes flagC equal
			// flagD either way.
			flagC = !IsActive;
		}
		textD = textC + textD;
		factorA = factorF - factorD;
		factorH = factorB - factorC;
		amountJ = amountA - amountF;
		for (int i = 0; i < ValueO; i++) {
			ValueK++;
			ValueQ += ValueK;
		}
		PrimaryAmount = amountG - amountD;
		flagC = flagD || flagD;
		// Bounded by ValueH, which the loop body does not change.
		for (int j = 0; j < ValueH; j++) {
			ValueM++;
			ValueG += ValueM;
		}
	}
	public void Shuffle15 () {
		PrimaryText = textA + textB;
		if (flagC) {
			IsActive = !flagB;
		}
		ValueD = ValueG - ValueR;
		amountJ = amountH - amountJ;
		PrimaryAmount = 9562d;
		amountH = 5623d;
		amountJ = 2181d;
		amountC = amountH;
		amountF = amountH;
		// Divides factorE by factorH in place.
		SecondaryFactor = SecondaryFactor / factorH;
		textC = string.Format (textC, textA);
		factorA = factorD + factorH;
		ValueJ = ValueW * ValueR;
	}
	public void Shuffle16 () {
		SecondaryFactor = PrimaryFactor * factorB;
		factorC = PrimaryFactor / factorF;
		textA = textB + PrimaryText;
		factorH = factorD * factorG;
		// When flagD is true, flagB flips here only if flagA is also true and flips again below.
		// So it ends inverted only when flagA is false.
		if (flagD && flagA) {
			flagB= !flagB;
		}
		amountH = PrimaryAmount;
		amountA = PrimaryAmount;
		if (flagD) {
			flagB = !flagB;
		}
		// A ValueW of zero throws DivideByZeroException.
		ValueK = ValueE / ValueW;
		amountH = amountD - PrimaryAmount;
		amountD = amountC / amountE;
	}
	public void Shuffle17 ()
	{
		// A true flagD ends false if flagB or flagA is true. After the first flip, the second test
		// no longer passes.
		if (flagD && flagB) {
			IsActive = !IsActive;
		}
		if (flagD && flagA) {
			IsActive = !IsActive;
		}
		amountC = amountJ / amountC;
		amountJ = amountA;
		amountG = amountA;
		factorG = factorA *factorF;
		// flagA always ends false.
		if (flagA || flagA) {
			flagA = !flagA;
		}
		for (int i = 0; i < ValueC; i++) {
			ValueV++;
			ValueK += ValueV;
		}
		factorA = factorA - factorE;
		PrimaryAmount = amountA;
		amountA = amountA;
		SecondaryFactor = factorH;
		factorG = factorH;
	}
	public void Shuffle18 () {
		amountA = 546d;
		amountH = 336d;
		amountJ = 3421d;
		textA = textC + textC;
		flagD = flagA || flagA;
		PrimaryText = string.Format (textA, textC);
		factorD = factorB + factorC;
		textA = string.Format (PrimaryText, textD);
		// PrimaryText is textB at this point, so textA becomes textB formatted with itself.
		textA = string.Format (textB, PrimaryText);
		countD = 82605;
		SecondaryCount = 89871;
		PrimaryCount = 18382;
		ValueT = ValueH / ValueK;
		// PrimaryAmount is amountA, which was set to 546 above.
		amountC = PrimaryAmount * amountD;
	}
	public void Shuffle19 ()
	{
		factorB = factorF + factorE;
		textC = textA + textD;
		PrimaryAmount = amountF - amountG;
		ValueL = ValueB / ValueL;
		// Writes factorB, replacing the sum assigned at the top of this method.
		PrimaryFactor = factorH / SecondaryFactor;
		ValueB = ValueO + ValueK;
		if (flagA && flagB) {
			flagC = !flagC;
		}
		if (flagD) {
			IsActive = !flagC;
		}
		textB = textA + textB;
		// Uses the concatenated textB from the line above as both the format and the argument.
		textB = string.Format (PrimaryText, PrimaryText);
	}
	public void Shuffle20 ()
	{
		textA = string.Format (textB, PrimaryText);
		ValueW = ValueE;
		ValueD = ValueE;
		flagA = flagA || flagA;
		ValueU = 77603;
		ValueV = 58788;
		countB = 25569;
		factorF = factorE;
		factorF = factorE;
		// Yields 1 for any nonzero ValueR and throws when ValueR is zero.
		ValueI = ValueR / ValueR;
		PrimaryText = string.Format (textA, textB);
		flagD = flagC && IsActive;
		textC = PrimaryText + PrimaryText;
		textA = string.Format (textD, textD);
	}
	public void Shuffle21 ()
	{
		for (int i = 0; i < ValueN; i++) {
			ValueD++;
			ValueH += ValueD;
		}
		amountJ = amountE - amountE;
		ValueT = ValueL + ValueE;
		flagC = flagA && flagA;
		if (flagA || flagB) {
			flagB = !flagB;
		}
		// Bounded by ValueH as enlarged by the first loop.
		for (int j = 0; j < ValueH; j++) {
			PrimaryCount++;
			ValueE += PrimaryCount;
		}
		// flagC was set to flagA above, so a true flagA always becomes false here.
		if (flagA) {
			flagA = !flagC;
		}
		for (int k = 0; k < ValueM; k++) {
			ValueJ++;
			ValueU += ValueJ;
		}
		flagD = flagD && flagD;
		ValueU = ValueW - countC;
	}
	public void Shuffle22 ()
	{
		ValueA = ValueG / ValueV;
		ValueG = ValueT / ValueP;
		// IsActive and flagD are one bool, so this toggles flagD. A true flagA then forces it
		// false.
		if (IsActive || flagD) {
			flagD = !flagD;
		}
		factorE = factorD / factorB;
		if (flagA) {
			flagD = !flagA;
		}
		ValueB = 9306;
		PrimaryCount = 38057;
		ValueI = 90448;
		textD = string.Format (textA, textA);
		textD = textB + textC;
		ValueV = ValueI;
		// ValueV and ValueB both end at 90448.
		ValueB = ValueI;
		textB = textA + textB;
	}
	public void Shuffle23 ()
	{
		factorE = factorF + factorH;
		// flagB always ends false: it copies flagD and is flipped exactly when that copy is true.
		flagB = flagD && flagD;
		if (IsActive || flagB) {
			flagB = !flagB;
		}
		amountJ =amountA * amountJ;
		PrimaryText = string.Format (textC, textC);
		textA = string.Format (textB, textD);
		if (IsActive) {
			flagA = !flagB;
		}
		factorA = factorC * SecondaryFactor;
		textD = textA;
		textB = textA;
		amountA = amountG;
		PrimaryAmount = amountG;
	}
	public void Shuffle24 ()
	{
		if (flagB) {
			IsActive = !flagA;
		}
		ValueL = ValueF + countA;
		ValueG = 8884;
		ValueJ = 57601;
		ValueF = 22331;
		amountB = amountG / amountF;
		if (IsActive && flagB) {
			flagB = !flagB;
		}
		amountH = amountD - amountJ;
		factorC = factorF + factorE;
		// Whenever flagA ends true, flagD ends false.
		flagA = IsActive || flagA;
		if (flagA) {
			flagD = !flagA;
		}
		ValueN = 61855;
		ValueP = 62420;
		PrimaryCount = 99415;
	}
	public void Shuffle25 ()
	{
		amountC = amountD;
		amountE = amountD;
		ValueS = ValueB + ValueL;
		PrimaryText = textC + textD;
		PrimaryFactor = factorC * factorF;
		// Replaces the value PrimaryFactor wrote into factorB. The last two lines read this new
		// factorB.
		factorB = factorG - SecondaryFactor;
		amountD = amountD - amountG;
		ValueH = ValueV * ValueS;
		PrimaryAmount = amountF / amountI;
		factorE = factorF - factorB;
		factorD = factorD - PrimaryFactor;
	}
	public void Shuffle26 ()
	{
		textA = string.Format (textD, textD);
		amountA = amountH / amountJ;
		ValueU = ValueF - countC;
		ValueD = ValueO - ValueB;
		flagC = flagD && IsActive;
		SecondaryFactor = PrimaryFactor * factorG;
		// Replaces the ValueD set above. A ValueK of zero throws.
		ValueD = SecondaryCount / ValueK;
		flagD = flagA && flagC;
		SecondaryCount = 36412;
		ValueW = 174;
		ValueV = 32649;
		ValueM = 7859;
		countD = 85590;
		ValueQ = 82230;
	}
	public void Shuffle27 ()
	{
		ValueL = ValueB / ValueG;
		factorB = PrimaryFactor + factorE;
		textC = string.Format (textC, textA);
		textC = string.Format (textB, textC);
		// flagD always ends false.
		if (IsActive && flagD) {
			flagD = !flagD;
		}
		amountI = amountF - amountC;
		ValueN = ValueF - ValueF;
		SecondaryFactor = factorF /factorD;
		// A ValueO of zero throws DivideByZeroException.
		ValueE = ValueQ / ValueO;
		for (int i = 0; i < countA; i++) {
			ValueI++;
			ValueS += ValueI;
		}
	}
	public void Shuffle28 ()
	{
		if (flagB) {
			flagC = !flagD;
		}
		amountC = amountA * amountJ;
		countC = countB;
		ValueU = countB;
		amountA = 8005d;
		amountB = 64d;
		amountE = 5370d;
		SecondaryFactor = factorF * factorB;
		textD = PrimaryText + textB;
		// Replaces the product above: 0 for a finite amountJ, NaN for infinity or NaN.
		amountC = amountJ - amountJ;
		if (flagA || flagB) {
			flagB = !flagB;
		}
		ValueH = ValueF + ValueA;
		factorE = factorC;
		// factorE and SecondaryFactor are the same storage, so both end equal to factorC.
		SecondaryFactor = factorC;
	}
	public void Shuffle29 ()
	{
		factorG = factorC + factorF;
		factorD = SecondaryFactor / factorD;
		if (IsActive) {
			flagB = !flagB;
		}
		textB = textA;
		textD = textA;
		amountI =amountE - amountD;
		PrimaryFactor = factorC + factorC;
		factorE = factorF;
		factorF = factorF;
		// Replaces the difference assigned to amountI above.
		amountI = amountB/ amountH;
		amountJ = amountB - amountD;
		ValueI = ValueR * ValueF;
	}
	public void Shuffle30 ()
	{
		textA = string.Format (PrimaryText, textC);
		amountG = amountF * amountJ;
		// Gives 1 for nonzero finite factorE. Zero or infinity gives NaN.
		factorF = factorE / factorE;
		ValueP = ValueP;
		ValueC = ValueP;
		flagA = flagD || flagA;
		amountI = amountH * amountC;
		factorA = factorF / factorB;
		PrimaryAmount = amountG;
		amountG = amountG;
		// With ValueU 10 and ValueH 4, ValueQ becomes 6.
		ValueQ = ValueU - ValueH;
		ValueW = PrimaryCount - ValueV;
	}
}
