/*
 * Nine status-strip labels act as on/off toggles for which schedule categories the planner draws,
 * and a search button opens a dialog over downloaded entries. A label counts as checked only while
 * its BackColor equals checked_color, so every toggle handler reads and writes that color as the
 * state. A click flips the color, then set_myview_by_statelabel reads all nine labels into a
 * string of '0'/'1' characters and passes it to load_my_view_option, which rebuilds the show_
 * flags. refresh_all redraws only when stok is true. The same string can be saved to an ini file
 * and later loaded with checkdok true to paint the labels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace dravalio.schoolmaster.month_gongmun
{
	
	public partial class Form1 : Form
	{
		
		/// <summary>
		/// Fields follow the order of the Win32 ICONINFO structure; keep that order if the struct
		/// is marshalled to native icon calls, since sequential layout depends on it.
		/// </summary>
		public struct IconInfo
		{
			public bool fIcon;
			public int xHotspot;
			public int yHotspot;
			public IntPtr hbmMask;
			public IntPtr hbmColor;
		}
		
		public delegate void event_webthread(List<string> msg, string gongji, List<string> mynae);
		
		
		#region load_my_view_option
		
		/// <summary>
		/// Turns a flag string into show_ fields, one position per label, in the same order
		/// set_myview_by_statelabel writes them, so the two round-trip.
		/// </summary>
		private void load_my_view_option(string naee, bool checkdok) 
        {
          if (!this.mymode) { return; }
          // A string shorter than nine characters is ignored and every flag keeps its previous
          // value; any character other than '1' counts as off.
          if (naee.Length < 9) { return; }
          
          // show_gongmun is not among the flags reset here; positions 0, 3, 4, 5 and 6 only ever
          // set it to true.
          this.show_bokmu=false;
          this.show_hangsa=false;
          this.show_hangsa_g=false;
          this.show_myschedule=false;
          this.show_replygongmun=false;
          this.show_replygongmun_my=false;
          this.show_gongjimemo=false;
          this.show_gongmunschedule=false;
          this.show_suhang=false;

          
          // Example: "100100000" sets show_gongmun and show_gongmunschedule from position 0, then
          // show_myschedule from position 3; all other reset flags stay false.
          if (naee[0] == '1') 
          { this.show_gongmun = true;
            this.show_gongmunschedule = true;
            // With checkdok true, the labels are painted checked to match the string, which is
            // needed when the string comes from storage; it never unchecks a label, so labels
            // should start cleared.
            if (checkdok) { 
              this.checkon_statelabel(this.toolStripStatusLabel8); 
            } 
          }
          if (naee[1] == '1') 
          { this.show_bokmu = true;
            if (checkdok) { 
              this.checkon_statelabel(this.toolStripStatusLabel7); 
            } 
          }
          if (naee[2] == '1')
          { this.show_hangsa = true;
            if (checkdok) { 
              this.checkon_statelabel(this.toolStripStatusLabel5); 
            } 
          }
          if (naee[3] == '1') 
          { 
            this.show_gongmun = true;
            this.show_myschedule = true;
            if (checkdok) { 
              this.checkon_statelabel(this.toolStripStatusLabel1); 
            } 
          }
          if (naee[4] == '1')
          { this.show_gongmun = true;
            this.show_replygongmun = true;
            if (checkdok) { 
              this.checkon_statelabel(this.toolStripStatusLabel3); 
            } 
          }
          if (naee[5] == '1')
          { 
            this.show_gongmun = true;
            this.show_gongjimemo = true;
            if (checkdok) { 
              this.checkon_statelabel(this.toolStripStatusLabel2); 
            } 
          }
          if (naee[6] == '1')
          { 
            this.show_gongmun = true;
            this.show_replygongmun_my = true;
            if (checkdok) { 
              this.checkon_statelabel(this.toolStripStatusLabel4); 
            } 
          }
          if (naee[7] == '1')
          { 
            this.show_hangsa_g = true;
            if (checkdok) { 
              this.checkon_statelabel(this.toolStripStatusLabel6); 
            } 
          }
          if (naee[8] == '1')
          { 
            this.show_suhang = true;
            if (checkdok) { 
              this.checkon_statelabel(this.toolStripStatusLabel9); 
            } 
          }
	}
        #endregion
      

      
        #region button_search_Click
	void button_search_Click(object sender, EventArgs e)
		{
			this.search_myschedule();
		}
		#endregion
		

		
		#region search_myschedule
		
		private void search_myschedule()
		{
			// The download runs on the UI thread, so the form is unresponsive until all eight
			// batches return.
			Cursor.Current = Cursors.WaitCursor;
			List<string> search_nae = this.download_fromweb_search();
			Cursor.Current = Cursors.Default;
			// A failed batch leaves this marker in place of its days (the list starts with the "0"
			// slot), so a marker anywhere is a download failure.
			if (search_nae.Contains("ロ"))
			{
				this.show_popup_message("웹 서버에서 데이터를 불러오는 데 실패했습니다.\r\n"+
				"인터넷 연결을 확인하신 후에 다시 시도해 보세요.", 
				kjuclass.Form1.image_selection.error_m2);
				return;
			}
			// The dialog gets the downloaded list together with the form's personal schedule,
			// done-document lists and user fields, plus the trimmed combo text as its search text.
			pop_search pop_sc = new pop_search();
			pop_sc.Come_mynae = this.myschedule;
			
			pop_sc.Come_my_donegongmun = this.my_donegongmun;
			pop_sc.Come_my_donegongmun_ok = this.my_donegongmun_ok;
			
			pop_sc.Come_nae = search_nae;
			pop_sc.Come_ghangsa = this.month_ghangsa;
			pop_sc.Username_hakban = this.username_hakban;
            pop_sc.Username = this.username;
            pop_sc.Userhak = this.userhak;
            pop_sc.Userhakban = this.userhakban;
            pop_sc.Userhakyun = this.userhakyun;
            pop_sc.Naes = this.comboBox_s3.Text.Trim();
            pop_sc.Yuilidx3m = this.yuilidx_3m;
            pop_sc.Show_done = this.show_done_gongmun;
			// The planner is redrawn, and its personal list marked for upload, only when the dialog
			// closes with OK.
			if (pop_sc.ShowDialog() == DialogResult.OK)
			{
				this.myschedule_changed = true;
				this.refresh_all();
			}
		}
		
		
		/// <summary>
		/// Builds eight request batches of eight consecutive numbers, downloads each batch, and
		/// flattens every returned string into one list of entries.
		/// </summary>
		public List<string> download_fromweb_search()
		{
			List<string> all1 = new List<string>();
			List<string> all2 = new List<string>();
			List<string> all3 = new List<string>();
			List<string> all4 = new List<string>();
			List<string> all5 = new List<string>();
			List<string> all6 = new List<string>();
			List<string> all7 = new List<string>();
			List<string> all8 = new List<string>();
			List<string>[] alls = {all1,all2,all3,all4,all5,all6,all7,all8};
			// bb runs from 1 to 64 across the batches: the first holds "1" to "8", the second "9"
			// to "16", the last "57" to "64".
			int bb = 1;
			for (int i = 0; i<alls.Length; i++)
			{
				alls[i].Add(bb.ToString()); bb++;
				alls[i].Add(bb.ToString()); bb++;
				alls[i].Add(bb.ToString()); bb++;
				alls[i].Add(bb.ToString()); bb++;
				alls[i].Add(bb.ToString()); bb++;
				alls[i].Add(bb.ToString()); bb++;
				alls[i].Add(bb.ToString()); bb++;
				alls[i].Add(bb.ToString()); bb++;
			}
			List<string> all_nae = new List<string>(8*7);
			for (int i = 0; i<alls.Length; i++)
			{
				// Batches are appended in request order, so entry order follows the numbering
				// above.
				List<string> batch_nae = this.download_fromweb_allweeknae_atonce(alls[i]);
				for (int j = 0; j<batch_nae.Count; j++) { all_nae.Add(batch_nae[j]); }
			}
			
			List<string> return_nae = new List<string>(367);
			// The "0" slot shifts the first real entry to index 1.
			return_nae.Add("0");
			for (int i = 0; i<all_nae.Count; i++)
			{
				foreach(string s in all_nae[i].Split('ヲ'))
				{ return_nae.Add(s); }
			}
			// Removes yuilidx_3m leading items, the "0" slot included; for example 3 removes "0"
			// and the first two entries. RemoveRange throws if yuilidx_3m exceeds the list's
			// count.
			if (this.yuilidx_3m >0) { return_nae.RemoveRange(0, this.yuilidx_3m); }
			return return_nae;
		}
		#endregion
		
		
		
		#region checkon_statelabel... set_myview_by_statelabel...
		
		/// <summary>
		/// Marks a label checked; because the color is the state, set_myview_by_statelabel will
		/// read it as '1'.
		/// </summary>
		private void checkon_statelabel(ToolStripStatusLabel ts)
        {
          ts.BackColor = this.checked_color;
          ts.BorderSides= ToolStripStatusLabelBorderSides.All;
          ts.BorderStyle = Border3DStyle.Sunken;
          
        }
      
      
        /// <summary>
        /// A checked label keeps its color on hover and only changes border style; an unchecked one
        /// turns gold, which is not checked_color, so it still reads as unchecked.
        /// </summary>
        private void toolStripStatusLabel1_MouseEnter(object sender, EventArgs e)
        {
          ToolStripStatusLabel ts = 
            (ToolStripStatusLabel)sender;
          if (ts.BackColor == this.checked_color) 
          { 
            ts.BorderSides = ToolStripStatusLabelBorderSides.All;
            ts.BorderStyle = Border3DStyle.Etched;
            return; 
          }
          ts.BackColor = Color.Gold;
          ts.BorderSides = ToolStripStatusLabelBorderSides.All;
          ts.BorderStyle = Border3DStyle.Raised;
        }
      
      /// <summary>
      /// Restores the label's look for its state: sunken for checked, flat default color for
      /// unchecked.
      /// </summary>
      private void toolStripStatusLabel1_MouseLeave(object sender, EventArgs e)
      {
          ToolStripStatusLabel ts = (ToolStripStatusLabel)sender;
          if (ts.BackColor == this.checked_color) 
          { 
            ts.BorderStyle = Border3DStyle.Sunken;
            return; 
          }
          ts.BackColor = SystemColors.Control;
          ts.BorderSides = ToolStripStatusLabelBorderSides.None;
          ts.BorderStyle = Border3DStyle.Flat;
      }
      /// <summary>
      /// Toggles by color: a hovered unchecked label is gold here, so it becomes checked. Both
      /// branches then rebuild all flags from the nine labels.
      /// </summary>
      private void toolStripStatusLabel1_MouseUp(object sender, MouseEventArgs e)
      {
        ToolStripStatusLabel ts = 
            (ToolStripStatusLabel)sender;
        this.click_statelabel = ts;
        if (ts.BackColor == this.checked_color) 
        { 
          ts.BackColor = SystemColors.Control;
          ts.BorderSides = ToolStripStatusLabelBorderSides.None;
          ts.BorderStyle = Border3DStyle.Flat;
          this.set_myview_by_statelabel(false);
        } else {
          ts.BackColor = this.checked_color;
          ts.BorderSides = ToolStripStatusLabelBorderSides.All;
          ts.BorderStyle = Border3DStyle.Sunken;
          this.set_myview_by_statelabel(false);
        }
        // focus moves to label1 so the status strip keeps no focus after the click.
        if (this.stok) { this.refresh_all(); }
        this.label1.Focus();
      }
      
      /// <summary>
      /// Reads the nine labels in the order load_my_view_option expects. Example: only label1 and
      /// label9 checked gives "000100001".
      /// </summary>
      private void set_myview_by_statelabel(bool saveini)
      {
          if (!this.mymode) { return; }
          string s = "";
          if (this.toolStripStatusLabel8.BackColor == this.checked_color) 
          { s+="1"; } else { s+="0"; }
          if (this.toolStripStatusLabel7.BackColor == this.checked_color) 
          { s+="1"; } else { s+="0"; }
          if (this.toolStripStatusLabel5.BackColor == this.checked_color) 
          { s+="1"; } else { s+="0"; }
          if (this.toolStripStatusLabel1.BackColor == this.checked_color) 
          { s+="1"; } else { s+="0"; }
          if (this.toolStripStatusLabel3.BackColor == this.checked_color) 
          { s+="1"; } else { s+="0"; }
          if (this.toolStripStatusLabel2.BackColor == this.checked_color) 
          { s+="1"; } else { s+="0"; }
          if (this.toolStripStatusLabel4.BackColor == this.checked_color) 
          { s+="1"; } else { s+="0"; }
          if (this.toolStripStatusLabel6.BackColor == this.checked_color) 
          { s+="1"; } else { s+="0"; }
          if (this.toolStripStatusLabel9.BackColor == this.checked_color) 
          { s+="1"; } else { s+="0"; }
          // Saving only writes the string to the ini file and leaves the show_ flags unchanged;
          // the relative path resolves against the current working directory.
          if (saveini) 
          { inicls.IniControl.setIni(".\\smm.ini","setm",
             "myscheduleview", s); 
          } else {
            this.load_my_view_option(s, false);
          }
          
        
      }
      
      /// <summary>
      /// Gives the pressed look; MouseUp then sets the final style from the toggled state.
      /// </summary>
      private void toolStripStatusLabel1_MouseDown(object sender, MouseEventArgs e)
        {
          ToolStripStatusLabel ts = 
            (ToolStripStatusLabel)sender;
          ts.BorderSides = ToolStripStatusLabelBorderSides.All;
          ts.BorderStyle = Border3DStyle.Sunken;
        }
        #endregion
      

      #region reset_toolstriplabels... set_toolstriplabels_array
      
      /// <summary>
      /// Both loops need toolstlabel to be built by set_toolstriplabels_arr first; iterating a null
      /// array throws.
      /// </summary>
      private void reset_toolstriplabels()
      {
          foreach(ToolStripStatusLabel tss in this.toolstlabel)
          {
            tss.BackColor = SystemColors.Control;
            tss.BorderSides = ToolStripStatusLabelBorderSides.None;
            tss.BorderStyle = Border3DStyle.Flat;
          }
      }
      
      private void check_toolstriplabels()
      {
          foreach(ToolStripStatusLabel tss in this.toolstlabel)
          {
            tss.BackColor = this.checked_color;
            tss.BorderSides = ToolStripStatusLabelBorderSides.All;
            tss.BorderStyle = Border3DStyle.Sunken;
          }
      }
      
      
      
      
      private void set_toolstriplabels_arr()
      { 
        // When anyok is true, the array is left as it is, null if never built.
        if (this.anyok) { return; }
        this.toolstlabel = new ToolStripStatusLabel[]
        { this.toolStripStatusLabel1,this.toolStripStatusLabel2,
          this.toolStripStatusLabel3,this.toolStripStatusLabel4,
          this.toolStripStatusLabel5,this.toolStripStatusLabel6,
          this.toolStripStatusLabel7, this.toolStripStatusLabel8,
          this.toolStripStatusLabel9
        };
        
      }
      
      
      /// <summary>
      /// Checks every label in toolstlabel, then rebuilds the flags from them, so every view option
      /// turns on.
      /// </summary>
      private void toolStripStatusLabel9_Click(object sender, EventArgs e)
      {
        this.check_toolstriplabels();
        this.set_myview_by_statelabel(false);
        if (this.stok) { this.refresh_all(); }
        this.label1.Focus();
      }
      
      /// <summary>
      /// Clears every label, so the rebuilt string is all zeros and every flag in
      /// load_my_view_option is reset.
      /// </summary>
      private void toolStripStatusLabel10_Click(object sender, EventArgs e)
      {
        this.reset_toolstriplabels();
        this.set_myview_by_statelabel(false);
        if (this.stok) { this.refresh_all(); }
        this.label1.Focus();
      }
      #endregion
     

      
      #region toolStripStatusLabel9_Mouse...
        /// <summary>
        /// Unlike the toggle handlers above, these set BackColor outright without testing
        /// checked_color.
        /// </summary>
        void toolStripStatusLabel9_MouseEnter(object sender, EventArgs e)
        {
          ToolStripStatusLabel ts = 
            (ToolStripStatusLabel)sender;
          ts.BackColor = Color.LightYellow;
          ts.BorderStyle = Border3DStyle.Etched;
        }
        void toolStripStatusLabel9_MouseLeave(object sender, EventArgs e)
        {
          ToolStripStatusLabel ts = 
            (ToolStripStatusLabel)sender;
          ts.BackColor = SystemColors.Control;
          ts.BorderStyle = Border3DStyle.Flat;
        }
        
        void toolStripStatusLabel9_MouseDown(object sender, MouseEventArgs e)
        {
          ToolStripStatusLabel ts = 
            (ToolStripStatusLabel)sender;
          ts.BorderStyle = Border3DStyle.Sunken;
        }
        
        void toolStripStatusLabel9_MouseUp(object sender, MouseEventArgs e)
        {
          ToolStripStatusLabel ts = 
            (ToolStripStatusLabel)sender;
          ts.BackColor = Color.LightYellow;
          ts.BorderStyle = Border3DStyle.Flat;
        }
        #endregion
	}
}
