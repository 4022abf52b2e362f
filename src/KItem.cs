/*
 * One list entry, holding only the text the list shows for it.
 */
using System;

namespace GetLyrics {
    public class KItem {
        public String text;

        public KItem(String text) {
            this.text = text;
        }
    }
}
