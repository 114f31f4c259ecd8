/*
 * Articolo is the shared base for catalogue items, and its LoadPrezzi copies the item's price and
 * ATEX value onto a cart line, reporting whether anything differed. AccessorioAttuatore is a
 * SQLite-mapped accessory row built on it. Its [Ignore] properties build image URLs from the
 * stored file names and the App base URLs, so they are never persisted as columns.
 */
using System;
using System.Collections.Generic;
using Jalmevia.Services;
using SQLite;

namespace Jalmevia.Models
{
    public abstract class Articolo : BaseWithId<int>
    {
        public double Prezzo { get; set; }
        public string codice_articolo { get; set; }

        public double? Atex { get; set; }

        /// <summary>
        /// Returns true only when the cart line already matched this item. For example, with
        /// PrezzoUnitario 10 and Prezzo 12, the cart is set to 12 and the method returns false. The
        /// cart is updated even when false is returned, so callers see the new values either way.
        /// </summary>
        public bool LoadPrezzi(Carrello carrello)
        {
            var retValue = true;

            // Exact double comparison: any difference in price, however small, counts as a change.
            if (carrello.PrezzoUnitario != Prezzo)
            {
                carrello.PrezzoUnitario = Prezzo;
                retValue = false;
            }

            //Se ATEX
            if (carrello.Atex != 0)
            {
                carrello.UseAtex = true;

                if (carrello.Atex != Atex.GetValueOrDefault())
                {
                    retValue = false;
                }
            }

            // Always overwritten, with a null Atex on the item becoming 0. This runs after the
            // comparison above, so the mismatch check sees the old cart value.
            carrello.Atex = Atex.GetValueOrDefault();

            return retValue;
        }
    }

    public class AccessorioAttuatore : Articolo
    {
         public override int GetId() => idcodiceaccessorioattuatore;

        [PrimaryKey]
        public int idcodiceaccessorioattuatore { get; set; }

		public int idprodotto { get; set; }

		public int annullato { get; set; }

		public int giacenza { get; set; }
		public int ordine { get; set; }
		public int peso_scatola { get; set; }
		public int lunghezza { get; set; }
		public int larghezza { get; set; }
		public int altezza { get; set; }
		public int qta_scatola { get; set; }
		public int visibile_eco { get; set; }
		public string valore_pesokg { get; set; }
		public string valore_voltaggio2 { get; set; }

		public string ID_CONFIG { get; set; }
		public string COD_CONFIG { get; set; }

		public string note_footer { get; set; }
		public string note_footer_en { get; set; }
		public string immagine_placeholder { get; set; }

        [Ignore]
        public string immagine_placeholder_Small => $"{App.ImgBaseImageUrlWR}200x200x{immagine_placeholder}";

        public string immagine_placeholder_dt { get; set; }

        [Ignore]
        public string immagine_placeholder_dt_Small => $"{App.ImgBaseImageUrlWR}200x200x{immagine_placeholder_dt}";

        public string url_3d { get; set; }
		public string url_download { get; set; }
		public string url_shop { get; set; }
		public string url_shop_en { get; set; }

		public DateTime dataora_modifica { get; set; }        

        [Ignore]
        public string immagine_placeholder_Full => $"{App.ImgBaseImageUrl}{immagine_placeholder}";

        [Ignore]
        public string immagine_placeholder_dt_Full => $"{App.ImgBaseImageUrl}{immagine_placeholder_dt}";
    }

   
}
