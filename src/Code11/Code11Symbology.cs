using OnBarcode.Barcode.Inner.core;
using OnBarcode.Barcode.Inner.message;
using OnBarcode.Barcode.Inner.spec;
using OnBarcode.Barcode.Inner.spec.util;

namespace Code11
{
	internal class Code11Symbology : BasicSpec
	{
		private static int NarrowBar = 1;
		private static int NarrowSpace = 1;
		private static int WideBar = 2;
		private static int WideSpace = 2;
		private static int ElementsPerCharacter = 5;
		private static int[] StartPattern = new int[5]
		{
			NarrowBar,
			NarrowSpace,
			WideBar,
			WideSpace,
			NarrowBar
		};
		private static int[] StopPattern = new int[5]
		{
			NarrowBar,
			NarrowSpace,
			WideBar,
			WideSpace,
			NarrowBar
		};
		private static int[][] DigitPatterns = new int[10][]
		{
			new int[5]
			{
				NarrowBar,
				NarrowSpace,
				NarrowBar,
				NarrowSpace,
				WideBar
			},
			new int[5]
			{
				WideBar,
				NarrowSpace,
				NarrowBar,
				NarrowSpace,
				WideBar
			},
			new int[5]
			{
				NarrowBar,
				WideSpace,
				NarrowBar,
				NarrowSpace,
				WideBar
			},
			new int[5]
			{
				WideBar,
				WideSpace,
				NarrowBar,
				NarrowSpace,
				NarrowBar
			},
			new int[5]
			{
				NarrowBar,
				NarrowSpace,
				WideBar,
				NarrowSpace,
				WideBar
			},
			new int[5]
			{
				WideBar,
				NarrowSpace,
				WideBar,
				NarrowSpace,
				NarrowBar
			},
			new int[5]
			{
				NarrowBar,
				WideSpace,
				WideBar,
				NarrowSpace,
				NarrowBar
			},
			new int[5]
			{
				NarrowBar,
				NarrowSpace,
				NarrowBar,
				WideSpace,
				WideBar
			},
			new int[5]
			{
				WideBar,
				NarrowSpace,
				NarrowBar,
				WideSpace,
				NarrowBar
			},
			new int[5]
			{
				WideBar,
				NarrowSpace,
				NarrowBar,
				NarrowSpace,
				NarrowBar
			}
		};
		private static int[] DashPattern = new int[5]
		{
			NarrowBar,
			NarrowSpace,
			WideBar,
			NarrowSpace,
			NarrowBar
		};

		public Code11Symbology()
		{
			type = 1;
			featureChecksum = BasicSpec.FEATURE_REQUIRED;
			featureQuietZone = BasicSpec.FEATURE_OPTIONAL;
			featureBearerBar = BasicSpec.FEATURE_OPTIONAL;
			featureHRI = BasicSpec.FEATURE_OPTIONAL;
			quietZoneType = 2;
			bearerBarType = 0;
		}

		protected override bool validate(int aCharVal)
		{
			return (aCharVal >= 48 && aCharVal <= 57) || (aCharVal == 45);
		}

		public sealed override int[] validate(int[] srcValSeq)
		{
			return UserInput.filterFunctionCharacter(srcValSeq);
		}

		public override int[] convertCodeword(UserInput userInput)
		{
			return userInput.getValidMsgValSeq(true);
		}

		public override int[] appendCheckSum(int[] codewordSeq)
		{
			int[] array = ConvertUtil.appendChecksum(codewordSeq, ComputeCheckCharacter(codewordSeq, 'C'));
			if (codewordSeq.Length > 9)
			{
				array = ConvertUtil.appendChecksum(array, ComputeCheckCharacter(array, 'K'));
			}
			return array;
		}

		private int ComputeCheckCharacter(int[] values, char checkType)
		{
			int num = values.Length;
			int num2 = 0;
			int num3 = 1;
			for (int i = 0; i < num; i++)
			{
				int num4 = values[num - 1 - i];
				if (num4 >= 48 && num4 <= 57)
				{
					num2 += (num4 - 48) * num3;
				}
				else if (num4 == 45)
				{
					num2 += 10 * num3;
				}
				num3++;
				if ((checkType == 'C' && num3 > 10) || (checkType == 'K' && num3 > 9))
				{
					num3 = 1;
				}
			}
			num2 %= 11;
			if (num2 != 10)
			{
				return 48 + num2;
			}
			return 45;
		}

		public sealed override AbstractBar[] translate(int[] codewordSeq)
		{
			AbstractBar[] array = new AbstractBar[CountBarElements(codewordSeq)];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = new AbstractBar();
			}
			int num = 0;
			num = AppendPattern(array, num, StartPattern, isLast: false);
			for (int j = 0; j < codewordSeq.Length; j++)
			{
				int num2 = codewordSeq[j] - 48;
				if (num2 < 0 || num2 > 9)
				{
					num = AppendPattern(array, num, DashPattern, isLast: false);
				}
				else
				{
					num = AppendPattern(array, num, DigitPatterns[num2], isLast: false);
				}
			}
			AppendPattern(array, num, StopPattern, isLast: true);
			return array;
		}

		public override AbstractBar[][] translate2D(int[] codewordSeq)
		{
			return null;
		}

		private int CountBarElements(int[] codewordSeq)
		{
			int num = StartPattern.Length + StopPattern.Length;
			return num + codewordSeq.Length * ElementsPerCharacter;
		}

		private int AppendPattern(AbstractBar[] elements, int position, int[] pattern, bool isLast)
		{
			int num = position;
			for (int k = 0; k < pattern.Length; k++)
			{
				if (k % 2 == 0)
				{
					elements[num].setType(0);
				}
				else
				{
					elements[num].setType(1);
				}
				elements[num].setModuleWidth(pattern[k]);
				elements[num].setInterval(k == pattern.Length - 1 && !isLast);
				num++;
			}
			return num;
		}

		public override PaintableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			PaintableText[] array = new PaintableText[1]
			{
				new PaintableText()
			};
			if (hasChecksum && showCheckSumChar)
			{
				msgSeqVal = appendCheckSum(msgSeqVal);
			}
			array[0].textStr = ConvertUtil.convertToString(msgSeqVal);
			array[0].distanceY = textMarginInPixel;
			return array;
		}
	}
}
