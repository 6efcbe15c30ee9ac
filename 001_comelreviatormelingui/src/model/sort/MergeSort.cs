using java.lang;
using com.tormelin.util;

namespace com.elrevia.tormelin.gui.model.sort
{	
	/*
	*	class MergeSort
	*		Sorts an array by scratching the array.
	*
	*	Public:
	*		static void sort(MergeSortCollection coll)
	*			Sorts a collection that follows the Merge Sort Collection protocol.
	*/
	
	public	class	MergeSort
	{
		public static void sort(MergeSortCollection coll)
		{
			// An empty collection gives high = -1, which returns at once.
			sort2(coll, 0, coll.length() - 1);
		}

		private static void sort2(MergeSortCollection coll, int low, int high)
		{
			// Just one element
			if (low >= high) {
				return;
			}
			
			// middle
			int mid = (low + high) / 2;
			
			sort2(coll, low, mid);
			sort2(coll, mid + 1, high);

			int scratch_pos;
			int i = low;
			int j = mid + 1;
			for (scratch_pos = low; scratch_pos <= high; scratch_pos++) {
				// Taking the left element only when strictly smaller makes ties come from the
				// right half first, so equal rows are not kept in their original order.
				if (i <= mid && (j > high || coll.compareDest(i, j) < 0)) {
					coll.saveScratch(i++, scratch_pos);
				} else {
					coll.saveScratch(j++, scratch_pos);
				}
			}
			
			for (scratch_pos = low; scratch_pos <= high; scratch_pos++) {
				// Copies the merged run back from scratch over the same positions.
				coll.setFrom(scratch_pos, scratch_pos);
			}
		}
		
		private static void mergeSort(MergeSortCollection coll, int low, int high) 
		{
			// high is exclusive here, unlike sort2, where it is inclusive.
			int length = high - low;
			
			// Insertion sort on smallest arrays 
			if (length < 7) {
				for (int i = low; i < high; i++) {
					for (int j = i; j > low && coll.compareDest(j - 1, j) > 0; j--) {
						coll.swap(j, j - 1);
					}
				}
				return;
			}
			
			// Recursively sort halves 
			int	mid = (low + high) / 2;
			mergeSort(coll, low, mid);
			mergeSort(coll, mid, high);
			
			// If list is already sorted, no need to merge! 
			if (coll.compareScratch(mid - 1, mid) <= 0) {
				coll.copy(low, length);
				return;
			}
			
			// (Conceptual) Merge lists 
			for (int i = low, p = low, q = mid; i < high; i++) {
				if (q >= high || p < mid && coll.compareScratch(p, q) <= 0) {
					coll.setFrom(p++, i);
				} else {
					coll.setFrom(q++, i);
				}
			}			
		}
		
		public interface MergeSortCollection
		{
			int length();
			void swap(int x, int y);
			void copy(int pos, int len);	// used for sort early end
			void setFrom(int src, int dest);
			void saveScratch(int dest, int scratch);
			int compareScratch(int x, int y);
			int compareDest(int x, int y);
		}
	}
}
