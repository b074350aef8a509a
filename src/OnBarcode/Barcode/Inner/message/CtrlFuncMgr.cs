/*
 * Keeps control items (type, value, position) in insertion order and answers lookups by a linear
 * scan, returning the first match or null if none matches. Duplicates are kept, so a later item of
 * a type a lookup already finds first is never returned; reset empties the list for reuse.
 */
using System.Collections;

namespace OnBarcode.Barcode.Inner.message
{
	public class CtrlFuncMgr
	{
		private System.Collections.ArrayList items;

		public CtrlFuncMgr(){
			items = new System.Collections.ArrayList();
		}

		public void reset(){
			items.Clear();
		}

		public void addCtrlItem(int type, int value, int pos){
			CtrlItem obj = new CtrlItem(type, value, pos);
			items.Add(obj);
		}

		/// <summary>
		/// Matches on type alone; the position is ignored.
		/// </summary>
		public CtrlItem getCtrlItem(int codeVal){
			for (int i = 0; i < items.Count; i++){
				CtrlItem  obj = (CtrlItem)items[i];
				if(obj.getType() == codeVal){
					return obj;
				}
			}
			return null;
		}

		/// <summary>
		/// Type and position must both match, so ECI items at different positions can coexist.
		/// </summary>
		public CtrlItem getECICtrlItem(int pos){
			for (int i = 0; i < items.Count; i++){
				CtrlItem  obj = (CtrlItem)items[i];
				if(obj.getType() == UserInput.ENCODE_ECI_VALUE && obj.getPos() == pos){
					return obj;
				}
			}
			return null;
		}
		/// <summary>
		/// Any of the three FNC1 kinds counts; whichever was added first wins.
		/// </summary>
		public CtrlItem getFNC1CtrlItem(){
			for (int i = 0; i < items.Count; i++){
				CtrlItem  obj = (CtrlItem)items[i];
				if(obj.getType() == UserInput.ENCODE_FNC1_2ND_VALUE ||
					obj.getType() == UserInput.ENCODE_FNC1_1ST_VALUE ||
					obj.getType() == UserInput.ENCODE_FNC1_VALUE){
					return obj;
				}
			}
			return null;
		}
		public CtrlItem getMacroCtrlItem(){
			for (int i = 0; i < items.Count; i++){
				CtrlItem  obj = (CtrlItem)items[i];
				if(obj.getType() == UserInput.ENCODE_MACRO_VALUE){
					return obj;
				}
			}
			return null;
		}
		public CtrlItem getFileIdCtrlItem(){
			for (int i = 0; i < items.Count; i++){
				CtrlItem  obj = (CtrlItem)items[i];
				if(obj.getType() == UserInput.ENCODE_FILE_ID_VALUE){
					return obj;
				}
			}
			return null;
		}
	}
}
