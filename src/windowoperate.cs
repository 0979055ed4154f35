/*
 * Places, drags, resizes, edits and deletes window objects on the walls of the scene's current
 * house, and rebuilds windows from old-file data. Mouse events drive a state machine held in
 * m_state: mousemove(object…) starts a new window in the DRAW state, mousedown picks a window for
 * a whole move or an end-point drag, and mouseup commits the window or ends the drag. The
 * placement maths in dwgmove (and its copy New_MoveDoor) clamps the window to the wall, offsets it
 * for thickness, picks its angle and, in dwgmove, lays out the two dimension lines m_leftdim and
 * m_rightdim. Typing a distance in a dimension text box moves the window along the wall. Every
 * finished action calls FinishCreate, which hands control back to the scene's "Operator"
 * operation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ScenseBase;
using CYNENORWall;
using System.Windows.Forms;
using System.Drawing;
using CYNENORTextLine;
using CXML_XMLHelper;
namespace SymeVex
{
	class windowoperate : BaseOperate
	{
		/// <summary>
		/// Cursor position of the last right-button release; Property_Click hit-tests here because
		/// the menu item itself carries no position.
		/// </summary>
		private PointH m_mouserightpos = new PointH(0, 0);
		ContextMenuStrip m_CtrcontextMenuwindow;

		/// <summary>
		/// Width the window had before dwgmove shrank it to fit a short wall; 0 means nothing is
		/// waiting to be restored.
		/// </summary>
		private float m_tempwidth = 0;
		ToolStripMenuItem m_CtrDelWindow;
		ToolStripMenuItem m_CtrProperty;

		/// <summary>
		/// Window being drawn, moved or edited; CreateFinish and New_DeleteObj set it back to null.
		/// </summary>
		private WINDOW m_cur = null;
		private TextLine m_leftdim = null;
		private TextLine m_rightdim = null;

		/// <summary>
		/// OPERATE is idle and selecting, DRAW follows the cursor with a new window, MOVE slides a
		/// placed window along its wall, and MOVE_Point drags one end to resize it.
		/// </summary>
		private WINDOWS_CREATE_STATE m_state = WINDOWS_CREATE_STATE.WINDOWS_CREATE_OPERATE;
		/// <summary>
		/// 1 once dwgmove or New_MoveDoor has put the window on a wall, 0 when it is floating free;
		/// CreateFinish commits the window only when this is 1.
		/// </summary>
		private int m_flag = 0;

		/// <summary>
		/// Last cursor point that mousemove acted on in the move states, so a repeat event at the
		/// same point is skipped.
		/// </summary>
		public ScenseBase.PointH YYF_Mouse_Down_Point = new PointH();
		/// <summary>
		/// Grip point hit on mouse-down; mousemove compares it with the window's endPt and startPt
		/// to pick which end is dragged.
		/// </summary>
		public ScenseBase.PointH YYF_Cur_Point = new PointH();

		public override void InitUI()
		{
			// The menu is only attached to the draw panel between OnBeginOp and OnFinshOp.
			m_CtrcontextMenuwindow = new ContextMenuStrip();
			m_CtrDelWindow = new ToolStripMenuItem("删除窗");
			m_CtrProperty = new ToolStripMenuItem("属性");
			m_CtrDelWindow.Click += new EventHandler(DelWindow_Click);
			m_CtrProperty.Click += new EventHandler(Property_Click);
			m_CtrcontextMenuwindow.Items.AddRange(new ToolStripItem[] { m_CtrDelWindow, m_CtrProperty });
		}

		private void DelWindow_Click(Object sender, EventArgs e)
		{
			New_DeleteObj();
		}
		public override void New_DeleteObj()
		{
			if (m_cur != null)
			{
				if (
				   MessageBox.Show("确定删除窗?", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) ==
				   DialogResult.OK)
				{
					// The window is removed both from the house and from its wall's own window
					// list, so neither keeps a stale reference.
					m_scene.getcurhouse().delObject(m_cur);
					if (m_cur.getWall() != null)
					{
						m_cur.getWall().RemoveWindow(m_cur);
					}
					m_cur = null;
					m_state = WINDOWS_CREATE_STATE.WINDOWS_CREATE_OPERATE;
					FinishCreate();
					redraw();
				}
			}
		}


		private void Property_Click(Object sender, EventArgs e)
		{
			// Tolerance 10 here is much tighter than the 200 mousedown uses for selection.
			Hitinfo hitinfo = m_scene.isHit(m_mouserightpos, 10, false);
			if (hitinfo != null)
			{
				if (hitinfo.m_hitstate == HIT_STATE.NONE_HIT)
				{
					return;
				}

				DrawObject firstobj = hitinfo.m_hitobject;
				if (firstobj.gettype() != Object_Type.OBJTYPE_WINDOW)
				{
					return;
				}

				m_cur = (WINDOW)firstobj;
				float oldwidth = m_cur.Windowwidth;
				float oldthickness = m_cur.WindowThickness;
				// onProperty may change width and thickness; the old values are kept so the symbol
				// can be scaled by the ratio of new to old.
				m_cur.onProperty();
				float curwidth = m_cur.Windowwidth;
				float curthickness = m_cur.WindowThickness;
				// Example: thickness 240 → 300 gives scaleY 1.25, width 1500 → 1200 gives scaleX
				// 0.8.
				float scaleY = curthickness / oldthickness;
				float scaleX = curwidth / oldwidth;
				m_cur.scale(scaleX, scaleY);

				//微调插入点
				float wallCenterline = (float)CalTool.GetLineLength(m_cur.Center, m_cur.insertPt);
				// Half of the amount by which the window is thicker than its wall; e.g. window 300
				// and wall 240 give 30.
				float wallweight = (m_cur.WindowThickness - m_cur.getWall().getwallweight()) / 2;
				if (wallCenterline != 0)
				{
					// Puts the window centre 30 (in that example) from the insert point, along the
					// insert-point-to-centre direction; when the centre already sits on the insert
					// point the distance is 0 and no move is made.
					PointH normPT = new PointH(m_cur.insertPt.X + ((m_cur.Center.X - m_cur.insertPt.X) * wallweight / wallCenterline),
						m_cur.insertPt.Y + ((m_cur.Center.Y - m_cur.insertPt.Y) * wallweight / wallCenterline));
					m_cur.Move(normPT);
				}


				// The window outline and then the wall's openings are rebuilt in that order, so
				// the wall cuts the hole at the window's new size.
				m_cur.lineToWindow();
				m_cur.getWall().DoorToPts();
				redraw();
			}


		}
		public windowoperate()
			: base(null, "windowoperate")
		{

		}
		public windowoperate(ScenseBase.Scene sc)
			: base(sc, "windowoperate")
		{

		}
		#region 对象实例化

		////返回的是object类型
		public override ScenseBase.DrawObject instanceobject()
		{
			return new WINDOW(m_scene, "WINDOW");
		}
		#endregion

		public void redraw()
		{
			if (m_scene != null)
			{
				m_scene.draw();
			}
		}

		public override void OnBeginOp()
		{
			m_scene.m_drawpanel.ContextMenuStrip = m_CtrcontextMenuwindow;
		}

		public override void OnFinshOp()
		{
			m_scene.m_drawpanel.ContextMenuStrip = null;
		}

		public override void ActCommand(string strcommand)
		{
			// Matched case-insensitively as a substring, so any command text containing
			// "readoldfile" triggers the import.
			if (strcommand.ToLower().Contains("readoldfile"))
			{
				List<OldWindowDT> oldWindowdata = m_scene.YYF_OldObjData.Windows;
				if (oldWindowdata.Count > 0)
				{
					New_ReadOldFile(oldWindowdata);
				}
			}
		}



		public override void mousemove(object sender, Point e, MOUSE_TYPE tp)
		{
			// The sender carries the symbol name; it picks the XML file and size entry that
			// NewWindow loads.
			string doorname = (string)sender;

			m_cur = NewWindow(doorname);

			// N_CalAngle is turned back off in CreateFinish when placement ends.
			m_cur.N_CalAngle = true;

			m_state = WINDOWS_CREATE_STATE.WINDOWS_CREATE_DRAW;
		}

		/// <summary>
		/// Returns false when testPt lies within 0.1 of either end, or when the angle between
		/// start→test and test→end is under 0.1, which is the case when the three points are
		/// collinear with test between the ends; otherwise true.
		/// </summary>
		public bool pointOnline(PointH startPt, PointH endPt, PointH testPt)
		{
			double LINEJUDGE = 0.1;

			double lengthStartPtAndTestPt = CalTool.GetLineLength(startPt, testPt);
			double lengthEndPtAndTestPt = CalTool.GetLineLength(endPt, testPt);
			if (CalTool.Get2LineAngle(startPt, testPt, testPt, endPt) < LINEJUDGE //测试点在线上
			   || CalTool.GetLineLength(startPt, testPt) < LINEJUDGE //测试点与线的起点重合
			   || CalTool.GetLineLength(endPt, testPt) < LINEJUDGE) //测试点与线的终点重合
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Uses pointOnline on the feet of each face's corners dropped onto the opposite face to
		/// pick one of four length measures, and returns 0 when none of the four combinations fits.
		/// </summary>
		public float wallmaxlength(Wall w)
		{
			float wallLongline = (float)CalTool.GetLineLength(w.getStartpoint(), w.getEndpoint());

			//终点插入墙面线
			PointH EndClosestPoint1 = CalTool.GetClosePt(w.getstart2point(), w.getend2point(), w.getstart1point(), true);
			PointH EndClosestPoint2 = CalTool.GetClosePt(w.getstart2point(), w.getend2point(), w.getend1point(), true);
			PointH StartClosestPoint1 = CalTool.GetClosePt(w.getstart1point(), w.getend1point(), w.getstart2point(), true);
			PointH StartClosestPoint2 = CalTool.GetClosePt(w.getstart1point(), w.getend1point(), w.getend2point(), true);

			if (pointOnline(w.getstart2point(), w.getend2point(), EndClosestPoint1)
			   && pointOnline(w.getstart2point(), w.getend2point(), EndClosestPoint2)) //如果终点COPY的点在终点墙面线上
			{
				wallLongline = (float)CalTool.GetLineLength(w.getstart1point(), w.getend1point());
			}
			else if (pointOnline(w.getstart1point(), w.getend1point(), StartClosestPoint1)
			   && pointOnline(w.getstart1point(), w.getend1point(), StartClosestPoint2)) //如果起点COPY的点在起点墙面线上
			{
				wallLongline = (float)CalTool.GetLineLength(w.getstart2point(), w.getend2point());
			}//如果起点COPY的点在终点墙面线上
			else if (pointOnline(w.getstart2point(), w.getend2point(), EndClosestPoint1)
			   && pointOnline(w.getstart1point(), w.getend1point(), StartClosestPoint2))
			{
				wallLongline = (float)CalTool.GetLineLength(EndClosestPoint1, w.getend2point());
			}
			else if (pointOnline(w.getstart2point(), w.getend2point(), EndClosestPoint2)
			   && pointOnline(w.getstart1point(), w.getend1point(), StartClosestPoint1))
			{
				wallLongline = (float)CalTool.GetLineLength(EndClosestPoint2, w.getstart2point());
			}
			else
			{
				wallLongline = 0;
			}

			return wallLongline;
		}

		//移动窗户
		public void dwgmove(Wall w, PointH cur)
		{
			// Outside the MOVE state a width shrunk on an earlier wall is restored first, so a new
			// window dragged from a short wall to a long one gets its full size back.
			if (m_tempwidth != 0 && m_state != WINDOWS_CREATE_STATE.WINDOWS_CREATE_MOVE) //不为0，则上次宽度进行了缩放，需要复位到上次尺寸
			{
				m_cur.Windowwidth = m_tempwidth;
				m_cur.scale(m_cur.Windowwidth / m_cur.Window.BodyRect.Width, m_cur.WindowThickness / m_cur.Window.BodyRect.Height);
			}
			//墙面线长度
			float wall1Length = (float)CalTool.GetLineLength(w.getstart1point(), w.getend1point());
			float wall2Length = (float)CalTool.GetLineLength(w.getstart2point(), w.getend2point());

			// The shorter of the two face lines limits the window; example: faces 3000 and 2900
			// with a 3200 wide window store 3200 in m_tempwidth and shrink it to about 1933.
			float wallLongline = (wall1Length < wall2Length ? wall1Length : wall2Length);
			if (m_cur.Windowwidth > wallLongline)
			{
				m_tempwidth = m_cur.Windowwidth; //记录老尺寸，以备下次使用。
				m_cur.Windowwidth = wallLongline * 2 / 3; //重新设置宽度
				m_cur.scale(m_cur.Windowwidth / m_cur.Window.BodyRect.Width, m_cur.WindowThickness / m_cur.Window.BodyRect.Height);
			}

			//再次判断，如果小于墙的长度还是超过，则继续往下走，如果满足了则直接赋值，然后返回。
			if (m_cur.Windowwidth > wallLongline)
			{
				m_cur.Move(cur);
				m_cur.setAngle(0);
				m_flag = 0;
				return;
			}

			//移动点距离墙的起始点的长度必须大于门洞宽度的一半，同时距离墙的终点的长度也应该大于门洞的宽度的一半。

			PointH pS = new PointH();
			PointH pE = new PointH();
			// For DWType 1 the wall's own end points form the axis; otherwise the axis runs
			// between the midpoints of the two face start points and of the two face end points.
			if (w.DWType == 1)
			{
				//实际墙
				pS = w.getStartpoint();
				pE = w.getEndpoint();
			}
			else
			{
				pS = new PointH(((w.getstart1point().X + w.getstart2point().X) / 2),
					((w.getstart1point().Y + w.getstart2point().Y) / 2));
				pE = new PointH(((w.getend1point().X + w.getend2point().X) / 2),
					((w.getend1point().Y + w.getend2point().Y) / 2));
			}
			wallLongline = (float)CalTool.GetLineLength(pS, pE);
			// minPt is the cursor projected onto the axis; everything below measures along this
			// axis.
			PointH minPt = CalTool.GetClosePt(pS, pE, cur, false);
			//保存真实的插入点，
			PointH truePt = new PointH();
			float wallAngle = CalTool.GetLineAngle(pS, pE);
			int Index = 0;
			float offsetX;
			float offsetY;


			PointH MinStartPoint = CalTool.GetClosePt(w.getstart1point(), w.getend1point(), pS, true);
			PointH MinEndPoint = CalTool.GetClosePt(w.getstart2point(), w.getend2point(), pS, true);

			//开始处理点的偏移量。
			if (CalTool.GetLengthPtToLine(w.getstart1point(), w.getend1point(), cur) < CalTool.GetLengthPtToLine(w.getstart2point(), w.getend2point(), cur))
			{
				// The axis-to-face vector is scaled by (thickness − wallwidth)/wallwidth; with
				// wallwidth 240, thickness 300 and the face 120 from the axis the offset is 30
				// toward that face.
				offsetX = (MinStartPoint.X - pS.X) * (m_cur.WindowThickness - w.wallwidth) / w.wallwidth;
				offsetY = (MinStartPoint.Y - pS.Y) * (m_cur.WindowThickness - w.wallwidth) / w.wallwidth;
				Index = 1;

			}
			else
			{
				offsetX = (MinEndPoint.X - pS.X) * (m_cur.WindowThickness - w.wallwidth) / w.wallwidth;
				offsetY = (MinEndPoint.Y - pS.Y) * (m_cur.WindowThickness - w.wallwidth) / w.wallwidth;
				Index = 0;
			}

			PointH st1 = CalTool.GetClosePt(pS, pE, w.getend1point(), true);//获得墙面线上最近的点;
			PointH st2 = CalTool.GetClosePt(pS, pE, w.getend2point(), true);
			PointH end1 = CalTool.GetClosePt(pS, pE, w.getstart1point(), true);
			PointH end2 = CalTool.GetClosePt(pS, pE, w.getstart2point(), true);
			PointH tempPSt = new PointH();
			PointH tempPEnd = new PointH();

			// Of the axis projections of the two face end corners, the one nearer pS is kept; of
			// the projections of the two face start corners, the one nearer pE is kept. These
			// bound where the centre may go.
			if (CalTool.GetLineLength(pS, st1) < CalTool.GetLineLength(pS, st2))
			{
				tempPSt = st1;
			}
			else
			{
				tempPSt = st2;
			}

			if (CalTool.GetLineLength(pE, end1) < CalTool.GetLineLength(pE, end2))
			{
				tempPEnd = end1;
			}
			else
			{
				tempPEnd = end2;
			}

			// Near either bound the centre is fixed at that bound shifted by half the window
			// width; (pS − pE)·width/(2·length) is a vector of length width/2 pointing from pE
			// toward pS, e.g. 600 for a 1200 window on a 4000 wall.
			if (CalTool.GetLineLength(minPt, tempPSt) <= m_cur.Windowwidth / 2)
			{
				truePt.X = (tempPSt.X + ((pS.X - pE.X) * m_cur.Windowwidth / (2 * wallLongline)));
				truePt.Y = (tempPSt.Y + ((pS.Y - pE.Y) * m_cur.Windowwidth / (2 * wallLongline)));
			}
			else if (CalTool.GetLineLength(minPt, tempPEnd) <= m_cur.Windowwidth / 2)
			{
				truePt.X = (tempPEnd.X + ((pE.X - pS.X) * m_cur.Windowwidth / (2 * wallLongline)));
				truePt.Y = (tempPEnd.Y + ((pE.Y - pS.Y) * m_cur.Windowwidth / (2 * wallLongline)));

			}
			else
			{
				truePt = minPt;
			}

			//以下是计算插入点
			PointH pt = new PointH();
			pt.X = (truePt.X + offsetX);
			pt.Y = (truePt.Y + offsetY);

			// Windows of type PUSH_WINDOW get no thickness offset: their centre stays on the axis
			// point.
			if (m_cur.WindowType == WINDOW_TYPE.PUSH_WINDOW)
			{
				pt = truePt.Clone();
			}

			// insertPt keeps the point on the axis while the drawn centre may be offset from it;
			// New_UpObjValue and YYF_MoveOnePoint rely on this split.
			m_cur.insertPt = truePt;
			m_cur.setWall(w);
			m_cur.Move(pt);
			PointH parpt = CalTool.GetClosePt(pS, pE, pt, true);
			// WindowMove records the side of the axis the offset centre landed on: 0 when the
			// direction from its foot on the axis to the centre has an angle in [0, π), else 1.
			if (CalTool.GetLineAngle(parpt, pt) >= 0 && CalTool.GetLineAngle(parpt, pt) < Math.PI)
			{
				m_cur.WindowMove = 0;
			}
			else
			{
				m_cur.WindowMove = 1;
			}
			#region 通过当前角度和当前垂线与地面相交的情况，确认窗的角度在[0,pi]的范围内，根据它来确认dwg的翻转情况
			if (m_cur.objCNname != "飘窗")
			{
				// Two test points are placed on each side of the wall, half the wall weight plus
				// 100 from it; if both or neither fall inside the ground area the side is decided
				// by Index, otherwise the angle is fixed.
				float ChuiZhi_Length = w.getwallweight() / 2 + 100;
				PointF ChuiZhi_Plus= CalTool.Cal_ChuiZhi_Center_Point(w.getStartpoint().ToPointF(), w.getEndpoint().ToPointF(), ChuiZhi_Length);
				PointF ChuiZhi_Minus = CalTool.Cal_ChuiZhi_Center_Point(w.getStartpoint().ToPointF(), w.getEndpoint().ToPointF(), -ChuiZhi_Length);

				bool Test_Point1 = m_scene.getcurhouse().New_TestPointInGround(ChuiZhi_Plus);
				bool Test_Point2 = m_scene.getcurhouse().New_TestPointInGround(ChuiZhi_Minus);
				if (Test_Point1 && Test_Point2 || (!Test_Point1 && !Test_Point2))
				{
					if (Index == 0)
					{
						m_cur.setAngle(6.28318548f - wallAngle);
					}
					else
					{
						m_cur.setAngle((float)Math.PI - wallAngle);
					}
				}
				else
				{
					m_cur.setAngle(6.28318548f - wallAngle);
				}


			}
			else
			{
				//以下设置角度
				if (Index == 0)
				{
					m_cur.setAngle(6.28318548f - wallAngle);
				}
				else
				{
					m_cur.setAngle((float)Math.PI - wallAngle);
				}
			}
			#endregion 
			//重新设置尺寸标记的位置

			//重新计算左边尺寸标注的起点与终点。

			PointH SPTa = new PointH();
			PointH EPTa = new PointH();
			// SPTa and EPTa lie half a window width from truePt toward pS and toward pE; example:
			// truePt 1500 from pS with width 1000 puts SPTa 500 from truePt, so the left dimension
			// spans 1000.
			SPTa.X = truePt.X + (pS.X - truePt.X) * (m_cur.Windowwidth / 2) / (float)CalTool.GetLineLength(pS, truePt);
			SPTa.Y = truePt.Y + (pS.Y - truePt.Y) * (m_cur.Windowwidth / 2) / (float)CalTool.GetLineLength(pS, truePt);

			EPTa.X = truePt.X + (pE.X - truePt.X) * (m_cur.Windowwidth / 2) / (float)CalTool.GetLineLength(pE, truePt);
			EPTa.Y = truePt.Y + (pE.Y - truePt.Y) * (m_cur.Windowwidth / 2) / (float)CalTool.GetLineLength(pE, truePt);

			// Left dimension covers axis start to the window's near edge, right dimension the far
			// edge to axis end; both labels sit at the window point.
			m_leftdim.startPt = pS;
			m_leftdim.endPt = SPTa;
			m_rightdim.startPt = EPTa;
			m_rightdim.endPt = pE;
			m_leftdim.positionPt = pt;
			m_rightdim.positionPt = pt;

			m_leftdim.DimSetting();
			m_rightdim.DimSetting();

			// Marks the placement as on-wall; CreateFinish needs this flag before it adds the
			// window.
			m_flag = 1;
			m_cur.lineToWindow();
			w.DoorToPts();
		}

		public override void mousemove(MOUSE_TYPE mousetype, int x, int y)
		{

			PointH cur = new PointH(x, y);
			if (m_state == WINDOWS_CREATE_STATE.WINDOWS_CREATE_DRAW) //如果是拉动的话，则
			{
				if (m_cur == null)
				{
					return;
				}

				// Temp objects are cleared and the window re-added on every move, so the preview
				// shows only the current frame.
				m_scene.ResetTempObject();
				m_scene.AddTempObject(m_cur);

				// 1. 是否靠近墙
				PointH onWallPt = new PointH();
				// Only walls within 1000 of the cursor attract the window; onWallPt is filled by
				// GetNearObject but not read here.
				DrawObject close = m_scene.getcurhouse().GetNearObject(cur, ref onWallPt, 1000, Object_Type.OBJTYPE_WALLINFO);

				if (close == null)
				{
					m_cur.Move(cur);
					m_cur.setAngle(0);
					m_flag = 0;
					// Detaching the wall and zeroing m_flag means releasing here discards the
					// window instead of adding it.
					m_cur.setWall(null);
					m_scene.HoldPoint = null;
				}
				else
				{
					Wall w = (Wall)close;
					dwgmove(w, cur);
					m_cur.setWall(w);
					m_scene.AddTempObject(m_leftdim);
					m_scene.AddTempObject(m_rightdim);
					// The four window corners become the scene's hold points, and a 300 long
					// segment from the centre at WindowAngle − π/2 becomes the hold line.
					m_scene.HoldPoint = new List<PointF>();
					m_scene.HoldPoint.Add(m_cur.getend1point());
					m_scene.HoldPoint.Add(m_cur.getend2point());
					m_scene.HoldPoint.Add(m_cur.getstart2point());
					m_scene.HoldPoint.Add(m_cur.getstart1point());

					PointH Cz_DownKz = CalTool.New_CalPoint_ByAngAndLenth(m_cur.Center, 300, Convert.ToSingle(m_cur.WindowAngle - (Math.PI / 2)));
					m_scene.Hold_StartPT = m_cur.Center;
					m_scene.Hold_EndPT = Cz_DownKz;

					if (m_cur.objCNname == "弧形窗" || m_cur.objCNname == "普通推拉窗" || m_cur.objCNname == "落地窗")//目前暂时只修改这几种窗
					{
						// For the three names listed the window takes the wall's thickness and is
						// rescaled, so it fills the wall opening exactly.
						m_cur.WindowThickness = w.getwallweight();
						m_cur.scale(m_cur.Windowwidth / m_cur.Window.BodyRect.Width, m_cur.WindowThickness / m_cur.Window.BodyRect.Height);
					}
				}

				redraw();
			}
			else if (m_state == WINDOWS_CREATE_STATE.WINDOWS_CREATE_MOVE)
			{

				Wall w = m_cur.getWall();

				if (YYF_Mouse_Down_Point == cur)
				{
					return;
				}

				// Text boxes are switched off during the drag; mousedown's YYF_SetDim(true) is
				// what switched them on.
				m_leftdim.m_IsAddTxtLine = false;
				m_rightdim.m_IsAddTxtLine = false;

				dwgmove(w, cur);//入口参数分别是哪面墙和鼠标点击位置。已确保设置正确的插入点、插入点尺寸标注与插入点的方向。
				YYF_SetDim();

				redraw();

				YYF_Mouse_Down_Point = cur;
			}
			else if (m_state == WINDOWS_CREATE_STATE.WINDOWS_CREATE_MOVE_Point)
			{

				if (YYF_Mouse_Down_Point == cur)
				{
					return;
				}

				// pts holds the window's four corners; for the end grip, corners 2 and 3 give the
				// side that is measured and corner 0 the opposite end, and for the start grip 3, 2
				// and 1 do.
				PointF[] Ptf = m_cur.pts;
				if (YYF_Cur_Point == m_cur.endPt)
				{
					PointH PT2 = new PointH(Ptf[2].X, Ptf[2].Y);
					PointH PT3 = new PointH(Ptf[3].X, Ptf[3].Y);
					PointH PT0 = new PointH(Ptf[0].X, Ptf[0].Y);

					YYF_MoveOnePoint(cur, PT2, PT3, PT0);

					YYF_Cur_Point = m_cur.endPt;

				}
				else if (YYF_Cur_Point == m_cur.startPt)
				{
					PointH PT3 = new PointH(Ptf[3].X, Ptf[3].Y);
					PointH PT2 = new PointH(Ptf[2].X, Ptf[2].Y);
					PointH PT1 = new PointH(Ptf[1].X, Ptf[1].Y);

					YYF_MoveOnePoint(cur, PT3, PT2, PT1);

					YYF_Cur_Point = m_cur.startPt;
				}

				YYF_Mouse_Down_Point = cur;

				redraw();
			}

		}

		private void YYF_MoveOnePoint(PointH cur, PointH PT2, PointH PT3, PointH PT0)
		{
			// The cursor is dropped onto the line through the two side corners; its distance from
			// the corner passed as PT3 becomes the new width.
			PointH BCKfoot = CalTool.GetClosePt(PT3, PT2, cur, true);
			double BCK = CalTool.GetLineLength(BCKfoot, PT3);
			float Sheng = m_cur.WindowThickness;

			// A width of 250 or less is refused, leaving the window unchanged for this event.
			if (BCK <= 250)
			{
				return;
			}

			// The new centre is midway between the corner passed as PT0 and the cursor foot; e.g.
			// a foot 1800 from that corner gives width 1800 with the centre 900 from each end.
			PointH Mid = new PointH((PT0.X + BCKfoot.X) / 2, (PT0.Y + BCKfoot.Y) / 2);
			m_cur.YYF_Setscale((float)BCK, Sheng, Mid);

			Wall wall = m_cur.getWall();

			// insertPt is re-projected onto the wall axis so the dimensions and later moves
			// measure from the new centre.
			m_cur.insertPt = ScenseBase.CalTool.GetClosePt(wall.getStartpoint(), wall.getEndpoint(), Mid, true);

			m_cur.lineToWindow();
			m_cur.getWall().DoorToPts();
			YYF_SetDim();
		}
		public override void mouseup(MOUSE_TYPE mousetype, int x, int y)
		{
			PointH currpt = new PointH(x, y);
			if (mousetype == MOUSE_TYPE.MOUSE_RIGHT_UP)
			{
				// A right click only records where it happened and cancels any draw or drag state;
				// the context menu itself is shown through the panel's ContextMenuStrip.
				m_mouserightpos = currpt;
				m_state = WINDOWS_CREATE_STATE.WINDOWS_CREATE_OPERATE;
			}

			if (mousetype == MOUSE_TYPE.MOUSE_LEFT_UP)
			{
				if (m_state == WINDOWS_CREATE_STATE.WINDOWS_CREATE_DRAW)//如果是拉动的话，则
				{
					CreateFinish();

				}
				else if (m_state == WINDOWS_CREATE_STATE.WINDOWS_CREATE_MOVE || m_state == WINDOWS_CREATE_STATE.WINDOWS_CREATE_MOVE_Point) //当前点击进行了移动，释放后会掉这个函数
				{
					m_state = WINDOWS_CREATE_STATE.WINDOWS_CREATE_OPERATE;
					// A move or resize is already applied to the scene, so finishing only changes
					// state and returns to the default operation.
					FinishCreate();
					m_flag = 0;
				}
			}

		}

		public override void mousedown(MOUSE_TYPE mousetype, int x, int y)
		{
			// In DRAW the window is committed on mouseup, so mouse-down is ignored.
			if (m_state == WINDOWS_CREATE_STATE.WINDOWS_CREATE_DRAW)
			{
				return;
			}
			else if (m_state == WINDOWS_CREATE_STATE.WINDOWS_CREATE_OPERATE)
			{
				PointH p = new PointH(x, y);

				// A tolerance of 200 and the true flag ask for the chain of all hits near the
				// point.
				Hitinfo hitinfo = m_scene.isHit(p, 200, true);
				if (hitinfo == null)
				{
					// A click on empty space clears the preview, hides both dimension text boxes
					// and leaves this operation.
					m_scene.ResetTempObject();
					m_state = WINDOWS_CREATE_STATE.WINDOWS_CREATE_OPERATE;
					FinishCreate();
					if (m_leftdim != null)
					{
						m_leftdim.showtxt.Visible = false;
					}

					if (m_rightdim != null)
					{
						m_rightdim.showtxt.Visible = false;
					}

					redraw();

					return;
				}

				// Walks the hit chain to the first window; when none is found the loop ends with
				// hitinfo null and neither branch below runs.
				do
				{
					if (hitinfo.m_hitobject.gettype() == Object_Type.OBJTYPE_WINDOW)
					{
						m_cur = (WINDOW)hitinfo.m_hitobject;
						break;
					}


					m_scene.m_HItInfo_YYF = hitinfo;

					hitinfo = hitinfo.m_next;
				}
				while (hitinfo != null);

				if (m_cur == null)
				{
					return;
				}

				// A grip hit resizes one end, a line hit slides the whole window; in the second
				// case the detail values are loaded and editable dimension boxes are shown.
				if (hitinfo != null && hitinfo.m_hitstate == HIT_STATE.SINGLE_POINT_HIT)
				{
					m_state = WINDOWS_CREATE_STATE.WINDOWS_CREATE_MOVE_Point;
					YYF_Cur_Point = hitinfo.m_hitpoint;
					YYF_Mouse_Down_Point = p;
					redraw();
				}
				else if (hitinfo != null && hitinfo.m_hitstate == HIT_STATE.LINE_HIT)
				{
					m_scene.New_ClickMessage.optype = m_name;

					m_state = WINDOWS_CREATE_STATE.WINDOWS_CREATE_MOVE;
					m_cur.New_GetDetailValue();
					YYF_SetDim(true);

					redraw();
					YYF_Mouse_Down_Point = p;
				}
			}
		}

		private void leftshowtxt_KeyDown(Object sender, KeyEventArgs e)
		{
			// Only Enter applies the value; a non-numeric entry lands in the catch and shows a
			// message.
			if (e.KeyCode == Keys.Return)
			{
				try
				{
					double len = Convert.ToDouble(m_leftdim.showtxt.Text);

					Wall wall = m_cur.getWall();
					PointH PT_Start = new PointH();
					PointH PT_End = new PointH();
					// Type 0 measures from the wall axis ends, type 1 from the wall's inner end
					// points, matching the two cases in YYF_SetDim.
					if (m_scene.m_WallDrawType == 0)
					{
						PT_Start = wall.getStartpoint();
						PT_End = wall.getEndpoint();
					}
					else if (m_scene.m_WallDrawType == 1)
					{
						PT_Start = wall.Get_YYFInStart();
						PT_End = wall.Get_YYFInEnd();
					}

					// The typed gap is capped at wall length minus window width so the far edge
					// stays on the wall; example: wall 5000, width 1200, typed 4500 gives 3800,
					// and adding half the width puts the centre 4400 from the start.
					double min = CalTool.GetLineLength(PT_Start, PT_End) - m_cur.Windowwidth;
					if (len >= min)
					{
						len = min;
					}

					len += (m_cur.Windowwidth / 2);
					float ang = CalTool.GetLineAngle(PT_Start, PT_End);
					double addx = len * Math.Cos(ang);
					double addy = -len * Math.Sin(ang);
					PointH newpt = new PointH(Convert.ToSingle(PT_Start.X + addx), Convert.ToSingle(PT_Start.Y + addy));
					PointH oldpt = m_cur.insertPt.Clone();
					// The old insert point is passed so YYF_Move can shift the window by the
					// difference before insertPt is overwritten.
					m_cur.YYF_Move(newpt, oldpt);
					m_cur.insertPt = newpt;
					m_cur.lineToWindow();
					m_cur.getWall().DoorToPts();
					YYF_SetDim();
					redraw();
				}
				catch (Exception)
				{
					MessageBox.Show("请输入正确的大小");
				}
			}
		}
		public void YYF_SetDim(bool isshowtext = false)
		{
			try
			{
				// With no wall there is nothing to measure against, so no dimensions are changed.
				Wall wall = m_cur.getWall();
				if (wall == null)
				{
					return;
				}

				// The dimension lines are created on first need, as windows picked by mousedown
				// did not come through NewWindow.
				if (m_leftdim == null)
				{
					m_leftdim = Newdim();
				}

				if (m_rightdim == null)
				{
					m_rightdim = Newdim();
				}

				//2012-11-29  设置左右边的长度

				PointH PT_1 = m_cur.startPt;
				PointH PT_2 = m_cur.endPt;
				if (m_scene.m_WallDrawType == 0)
				{
					m_leftdim.startPt = wall.getStartpoint();
					m_leftdim.endPt = PT_1;
					m_rightdim.startPt = PT_2;
					m_rightdim.endPt = wall.getEndpoint();
				}
				else
				{
					// YYF_CalWallMinLength is called before YYF_InStart and YYF_InEnd are read;
					// their projections onto the axis become the outer ends of the dimensions.
					wall.YYF_CalWallMinLength();
					PointH PT_3 = wall.getStartpoint();
					PointH PT_4 = wall.getEndpoint();

					PointH PT_T1 = wall.YYF_InStart.Clone();
					PointH PT_T2 = wall.YYF_InEnd.Clone();


					PointH PT_5 = CalTool.GetClosePt(PT_3, PT_4, PT_T1, true);
					PointH PT_6 = CalTool.GetClosePt(PT_3, PT_4, PT_T2, true);


					m_leftdim.startPt = PT_5;
					m_leftdim.endPt = PT_1;
					m_rightdim.startPt = PT_2;
					m_rightdim.endPt = PT_6;
				}

				//2012-11-29  设置左右边的放置放置
				m_leftdim.positionPt = new PointH(m_cur.insertPt.X + 350, m_cur.insertPt.Y - 350);
				m_rightdim.positionPt = new PointH(m_cur.insertPt.X + 350, m_cur.insertPt.Y - 350);

				m_leftdim.DimSetting();
				m_rightdim.DimSetting();

				if (isshowtext == true)
				{
					m_leftdim.m_IsAddTxtLine = true;
					m_rightdim.m_IsAddTxtLine = true;


					// Handlers are removed before being added so repeated calls with isshowtext
					// true leave exactly one subscription per box.
					m_leftdim.showtxt.KeyDown -= new KeyEventHandler(leftshowtxt_KeyDown);
					m_rightdim.showtxt.KeyDown -= new KeyEventHandler(rightshowtxt_KeyDown);
					m_leftdim.showtxt.KeyDown += new KeyEventHandler(leftshowtxt_KeyDown);
					m_rightdim.showtxt.KeyDown += new KeyEventHandler(rightshowtxt_KeyDown);
				}
				else
				{
					// Focus goes back to the draw panel before the boxes are hidden, so key
					// presses are no longer sent to them.
					m_scene.m_drawpanel.Focus();
					m_leftdim.m_IsAddTxtLine = false;
					m_rightdim.m_IsAddTxtLine = false;



					m_leftdim.showtxt.Visible = false;
					m_rightdim.showtxt.Visible = false;
				}

				// Resetting temp objects drops everything else previewed, leaving just the two
				// dimension lines.
				m_scene.ResetTempObject();
				m_scene.AddTempObject(m_leftdim);
				m_scene.AddTempObject(m_rightdim);
			}
			catch (Exception)
			{
				// Any failure while laying out dimensions is reported to the scene with the
				// current window instead of being thrown.
				m_scene.New_AddExceptionObject(m_cur);
			}
		}

		private void rightshowtxt_KeyDown(Object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				try
				{
					double len = Convert.ToDouble(m_rightdim.showtxt.Text);

					Wall wall = m_cur.getWall();
					PointH PT_Start = new PointH();
					PointH PT_End = new PointH();
					if (m_scene.m_WallDrawType == 0)
					{
						// The right box mirrors the left: start and end are swapped, so the typed
						// value is the gap from the wall end to the window's near edge.
						PT_Start = wall.getEndpoint();
						PT_End = wall.getStartpoint();
					}
					else if (m_scene.m_WallDrawType == 1)
					{
						PT_Start = wall.Get_YYFInEnd();
						PT_End = wall.Get_YYFInStart();
					}



					double min = CalTool.GetLineLength(PT_Start, PT_End) - m_cur.Windowwidth;
					if (len >= min)
					{
						len = min;
					}

					len += (m_cur.Windowwidth / 2);
					// The right box measures from the wall end towards its start, as the left box
					// does from the start.
					float ang = CalTool.GetLineAngle(PT_Start, PT_End);
					double addx = len * Math.Cos(ang);
					double addy = -len * Math.Sin(ang);
					PointH newpt = new PointH(Convert.ToSingle(PT_Start.X + addx), Convert.ToSingle(PT_Start.Y + addy));
					PointH oldpt = m_cur.insertPt.Clone();
					m_cur.YYF_Move(newpt, oldpt);
					m_cur.insertPt = newpt;
					m_cur.lineToWindow();
					m_cur.getWall().DoorToPts();
					YYF_SetDim();
					redraw();
				}
				catch (Exception)
				{
					MessageBox.Show("请输入正确的大小");
				}
			}

		}

		public override void OnkeyDown(int e)
		{

		}

		public override void OnDragDrop(object sender, DragEventArgs e)
		{

		}

		public void addWindow(WINDOW window)
		{
			// The false argument is passed straight to the scene's addObject; CreateFinish and
			// CreateWindow call this after registering the window with its wall.
			m_scene.addObject(window, false);
		}



		public WINDOW NewWindow(string windowname)
		{
			// The name is built from the object id, so each window in the scene gets its own name.
			WINDOW window = new WINDOW(m_scene, "窗");
			string winname = "窗" + window.getObjectID();
			window.setname(winname);

			// The symbol comes from product\dwg under the application path, and its size from the
			// system info entry with the same name.
			string filename = m_scene.getAppPath() + "\\product\\dwg\\" + windowname + ".xml";
			window.Window.LoadXML(filename);
			systeminfo sysinfo = m_scene.getsysteminfo();
			BuildStruoct buildinfo = sysinfo.getStructSize(windowname);
			window.Windowwidth = buildinfo.m_witdth;
			window.WindowThickness = buildinfo.m_heigth;
			window.WindowHeight = buildinfo.m_length;
			window.elev = buildinfo.m_groundheigth;
			window.objCNname = windowname;
			// Scale factors are target size over the symbol's body rectangle size; e.g. a body
			// 1000 wide and width 1500 gives scaleX 1.5.
			window.scale(buildinfo.m_witdth / window.Window.BodyRect.Width, buildinfo.m_heigth / window.Window.BodyRect.Height);

			// Names other than the four listed leave WindowType at the value the WINDOW
			// constructor gives it.
			if (windowname == "普通推拉窗")
			{
				window.WindowType = WINDOW_TYPE.PUSH_WINDOW;
			}
			else if (windowname == "弧形窗")
			{
				window.WindowType = WINDOW_TYPE.ARC_WINDOW;
			}
			else if (windowname == "落地窗")
			{
				window.WindowType = WINDOW_TYPE.FRENCH_WINDOW;
			}
			else if (windowname == "飘窗")
			{
				window.WindowType = WINDOW_TYPE.FLOAT_WINDOW;
			}


			// Each new window starts with fresh left and right dimension lines, and with no width
			// kept from an earlier window that was shrunk to fit a short wall.
			m_leftdim = Newdim();
			m_rightdim = Newdim();
			m_tempwidth = 0;

			return window;
		}

		public TextLine Newdim()
		{
			// Dimension lines get their own id-based names, like windows do.
			TextLine dim = new TextLine(m_scene, "尺寸");
			string dimname = "尺寸" + dim.getObjectID();
			dim.setname(dimname);
			return dim;
		}


		private void FinishCreate()
		{
			// Switching the scene's operation and sending "move" is how every finished action
			// hands control back to normal editing.
			m_scene.setcuroperate("Operator");
			m_scene.ActCommand("move");
		}

		#region 新增代码  修改窗的详细值

		public override void New_UpObjValue(bool isClose)
		{
			// Nothing is applied when the panel is closing, or when the current object is not of
			// class "Window".
			if (isClose) return;
			if (m_cur == null || m_cur.ClassName != "Window") return;
			m_cur.Frame_IsExists = m_scene.New_ClickMessage.MenTao;
			m_cur.Sill_IsExists = m_scene.New_ClickMessage.MenKan;
			m_cur.Sill_height = m_scene.New_ClickMessage.MenKan_Len;
			m_cur.Frame_ZSline_Depth = m_scene.New_ClickMessage.MenTao_Len;
			m_cur.Frame_ZSline_Sect = m_scene.New_ClickMessage.Y_MenTao_Sect;

			m_cur.WindowHeight = m_scene.New_ClickMessage.Y_N_Gao;
			m_cur.elev = m_scene.New_ClickMessage.Y_N_Z;
			float oldwidth = m_cur.Windowwidth;
			float oldthickness = m_cur.WindowThickness;

			// Width and thickness come from the panel; the old values give the scale ratios, as in
			// Property_Click.
			m_cur.WindowThickness = m_scene.New_ClickMessage.Y_N_Sheng;
			m_cur.Windowwidth = m_scene.New_ClickMessage.Y_N_Kuan;
			float scaleY = m_cur.WindowThickness / oldthickness;
			float scaleX = m_cur.Windowwidth / oldwidth;
			m_cur.scale(scaleX, scaleY);

			//微调插入点
			float wallCenterline = (float)CalTool.GetLineLength(m_cur.Center, m_cur.insertPt);
			float wallweight = (m_cur.WindowThickness - m_cur.getWall().getwallweight()) / 2;
			if (wallCenterline != 0)
			{
				PointH normPT = new PointH(m_cur.insertPt.X + ((m_cur.Center.X - m_cur.insertPt.X) * wallweight / wallCenterline),
					m_cur.insertPt.Y + ((m_cur.Center.Y - m_cur.insertPt.Y) * wallweight / wallCenterline));
				m_cur.Move(normPT);
			}

			// Outline, wall opening and dimensions are rebuilt in order, so the dimensions measure
			// the new width.
			m_cur.lineToWindow();
			m_cur.getWall().DoorToPts();
			YYF_SetDim();
		}
		#endregion

		#region  新增代码   处理窗老文件信息



		public void New_ReadOldFile(List<OldWindowDT> olddata)
		{
			foreach (OldWindowDT item in olddata)
			{
				CreateWindow(item);
			}
		}


		public void CreateWindow(OldWindowDT window)
		{
			// Old data stores the centre; the nearest wall within 1000 of it is the one the window
			// is placed on, and without one the entry is skipped.
			PointH WindowPt = CalTool.PointFToPointH(window.CenterPT);

			PointH PreCrossPoint = new PointH();
			DrawObject ObjectWall = m_scene.getcurhouse().GetNearObject(WindowPt, ref PreCrossPoint, 1000, Object_Type.OBJTYPE_WALLINFO);
			if (ObjectWall != null)
			{
				// Old names are trimmed of trailing underscores and the two old names listed are
				// mapped onto current symbols before the file lookup.
				string WindowDwgName = window.WindowName.TrimEnd('_');
				if (WindowDwgName == "平开窗")
				{
					WindowDwgName = "普通推拉窗";
				}
				if (WindowDwgName == "外飘窗")
				{
					WindowDwgName = "飘窗";
				}

				WINDOW newwindow = New_CreateWindow(WindowDwgName,window.Width,window.Length,window.Height);
				if (newwindow != null)
				{
					newwindow.N_Cx2dName = window.ClassName;
					Wall wall = (Wall)ObjectWall;
					double WidtMid = CalTool.GetLineLength(WindowPt, PreCrossPoint);
					// Get_PointMovePoint is given the centre, the wall point and twice their
					// distance; the point it returns is then used as the cursor for New_MoveDoor.
					PointH NewMaxPoint = CalTool.Get_PointMovePoint(WindowPt, PreCrossPoint, WidtMid * 2);

					New_MoveDoor(newwindow, wall, NewMaxPoint);

					// The window is registered with its wall before the scene, in the same order
					// as CreateFinish.
					newwindow.getWall().addWindow(newwindow);
					addWindow(newwindow);

				}

			}
		}

		/// <summary>
		/// Unlike NewWindow, the size comes from the caller and elev is not set; a missing symbol
		/// file shows a message and returns null.
		/// </summary>
		public WINDOW New_CreateWindow(string windowname,float width, float length, float height)
		{
			WINDOW window = new WINDOW(m_scene, "窗");
			string winname = "窗" + window.getObjectID();
			window.setname(winname);

			string filename = N_SelectDoorPath(windowname);
			if (string.IsNullOrWhiteSpace(filename))
			{
				MessageBox.Show(m_scene.getAppPath() + "\\product\\dwg\\" + windowname + ".xml  目录下缺少窗文件");
				return null;
			}
			window.Window.LoadXML(filename);

			window.Windowwidth = width;
			window.WindowThickness = length;
			window.WindowHeight = height;
			window.objCNname = windowname;
			window.scale(width / window.Window.BodyRect.Width, length / window.Window.BodyRect.Height);

			if (windowname == "普通推拉窗")
			{
				window.WindowType = WINDOW_TYPE.PUSH_WINDOW;
			}
			else if (windowname == "弧形窗")
			{
				window.WindowType = WINDOW_TYPE.ARC_WINDOW;
			}
			else if (windowname == "落地窗")
			{
				window.WindowType = WINDOW_TYPE.FRENCH_WINDOW;
			}
			else if (windowname == "飘窗")
			{
				window.WindowType = WINDOW_TYPE.FLOAT_WINDOW;
			}

			return window;
		}

		/// <summary>
		/// Returns an empty string when the file is not on disk, which New_CreateWindow tests with
		/// IsNullOrWhiteSpace.
		/// </summary>
		public string N_SelectDoorPath(string doorname)
		{
			string filename =  m_scene.getAppPath() + "\\product\\dwg\\" + doorname + ".xml";
			if (!System.IO.File.Exists(filename))
			{
				return "";
			}
			return filename;
		}

		/// <summary>
		/// Same placement steps as dwgmove for a window that is not the current one, without
		/// restoring an earlier width, without dimensions and without the ground test for the
		/// angle.
		/// </summary>
		public void New_MoveDoor(WINDOW optObj, Wall OpeWall, PointH CurPt)
		{
			float wall1Length = (float)CalTool.GetLineLength(OpeWall.getstart1point(), OpeWall.getend1point());
			float wall2Length = (float)CalTool.GetLineLength(OpeWall.getstart2point(), OpeWall.getend2point());
			float wallLongline = (wall1Length < wall2Length ? wall1Length : wall2Length);
			float current_X_Width = optObj.Windowwidth;
			float current_Y_Width = optObj.WindowThickness;

			// This mirrors dwgmove: the shrunk width is kept in a local variable and given to the
			// window, so that its hole, dimensions and saved width match its symbol.
			if (current_X_Width > wallLongline)
			{
				m_tempwidth = current_X_Width; //记录老尺寸，以备下次使用。
				current_X_Width = wallLongline * 2 / 3; //重新设置宽度
				optObj.Windowwidth = current_X_Width;
				optObj.scale(current_X_Width / optObj.Window.BodyRect.Width, optObj.WindowThickness / optObj.Window.BodyRect.Height);
			}

			//再次判断，如果小于墙的长度还是超过，则继续往下走，如果满足了则直接赋值，然后返回。
			if (current_X_Width > wallLongline)
			{
				optObj.Move(CurPt);
				optObj.setAngle(0);
				m_flag = 0;
				return;
			}

			//移动点距离墙的起始点的长度必须大于门洞宽度的一半，同时距离墙的终点的长度也应该大于门洞的宽度的一半。

			PointH PT_Start = new PointH();
			PointH PT_End = new PointH();
			if (OpeWall.DWType == 1)
			{
				//实际墙
				PT_Start = OpeWall.getStartpoint().Clone();
				PT_End = OpeWall.getEndpoint().Clone();
			}
			else
			{
				PT_Start = new PointH(((OpeWall.getstart1point().X + OpeWall.getstart2point().X) / 2),
					((OpeWall.getstart1point().Y + OpeWall.getstart2point().Y) / 2));
				PT_End = new PointH(((OpeWall.getend1point().X + OpeWall.getend2point().X) / 2),
					((OpeWall.getend1point().Y + OpeWall.getend2point().Y) / 2));
			}
			wallLongline = (float)CalTool.GetLineLength(PT_Start, PT_End);
			PointH minPt = CalTool.GetClosePt(PT_Start, PT_End, CurPt, false);
			//保存真实的插入点，
			PointH truePt = new PointH();
			float wallAngle = CalTool.GetLineAngle(PT_Start, PT_End);
			int Index = 0;
			float offsetX;
			float offsetY;


			PointH MinStartPoint = CalTool.GetClosePt(OpeWall.getstart1point(), OpeWall.getend1point(), PT_Start, true);
			PointH MinEndPoint = CalTool.GetClosePt(OpeWall.getstart2point(), OpeWall.getend2point(), PT_Start, true);

			//开始处理点的偏移量。
			if (CalTool.GetLengthPtToLine(OpeWall.getstart1point(), OpeWall.getend1point(), CurPt) < CalTool.GetLengthPtToLine(OpeWall.getstart2point(), OpeWall.getend2point(), CurPt))
			{
				offsetX = (MinStartPoint.X - PT_Start.X) * (current_Y_Width - OpeWall.wallwidth) / OpeWall.wallwidth;
				offsetY = (MinStartPoint.Y - PT_Start.Y) * (current_Y_Width - OpeWall.wallwidth) / OpeWall.wallwidth;
				Index = 1;

			}
			else
			{
				offsetX = (MinEndPoint.X - PT_Start.X) * (current_Y_Width - OpeWall.wallwidth) / OpeWall.wallwidth;
				offsetY = (MinEndPoint.Y - PT_Start.Y) * (current_Y_Width - OpeWall.wallwidth) / OpeWall.wallwidth;
				Index = 0;
			}

			PointH st1 = CalTool.GetClosePt(PT_Start, PT_End, OpeWall.getend1point(), true);//获得墙面线上最近的点;
			PointH st2 = CalTool.GetClosePt(PT_Start, PT_End, OpeWall.getend2point(), true);
			PointH end1 = CalTool.GetClosePt(PT_Start, PT_End, OpeWall.getstart1point(), true);
			PointH end2 = CalTool.GetClosePt(PT_Start, PT_End, OpeWall.getstart2point(), true);
			PointH tempPSt = new PointH();
			PointH tempPEnd = new PointH();

			if (CalTool.GetLineLength(PT_Start, st1) < CalTool.GetLineLength(PT_Start, st2))
			{
				tempPSt = st1;
			}
			else
			{
				tempPSt = st2;
			}

			if (CalTool.GetLineLength(PT_End, end1) < CalTool.GetLineLength(PT_End, end2))
			{
				tempPEnd = end1;
			}
			else
			{
				tempPEnd = end2;
			}

			if (CalTool.GetLineLength(minPt, tempPSt) <= current_X_Width / 2)
			{
				truePt.X = (tempPSt.X + ((PT_Start.X - PT_End.X) * current_X_Width / (2 * wallLongline)));
				truePt.Y = (tempPSt.Y + ((PT_Start.Y - PT_End.Y) * current_X_Width / (2 * wallLongline)));
			}
			else if (CalTool.GetLineLength(minPt, tempPEnd) <= current_X_Width / 2)
			{
				truePt.X = (tempPEnd.X + ((PT_End.X - PT_Start.X) * current_X_Width / (2 * wallLongline)));
				truePt.Y = (tempPEnd.Y + ((PT_End.Y - PT_Start.Y) * current_X_Width / (2 * wallLongline)));

			}
			else
			{
				truePt = minPt;
			}

			//以下是计算插入点
			PointH pt = new PointH();
			pt.X = (truePt.X + offsetX);
			pt.Y = (truePt.Y + offsetY);

			if (optObj.WindowType == WINDOW_TYPE.PUSH_WINDOW)
			{
				pt = truePt.Clone();
			}

			optObj.insertPt = truePt;
			optObj.setWall(OpeWall);
			optObj.Move(pt);
			PointH parpt = CalTool.GetClosePt(PT_Start, PT_End, pt, true);
			if (CalTool.GetLineAngle(parpt, pt) >= 0 && CalTool.GetLineAngle(parpt, pt) < Math.PI)
			{
				optObj.WindowMove = 0;
			}
			else
			{
				optObj.WindowMove = 1;
			}

			//以下设置角度
			if (Index == 0)
			{
				optObj.setAngle(6.28318548f - wallAngle);
			}
			else
			{
				optObj.setAngle((float)Math.PI - wallAngle);
			}

			m_flag = 1;
			optObj.lineToWindow();
			OpeWall.DoorToPts();
		}
#endregion
		public override void AddLock(bool isadd)
		{
			if (m_cur != null)
			{
				m_cur.SetLock(isadd);
			}
		}

		public override void New_DropObject(string info)
		{
			// info is a comma-separated list of key=value entries; the PSTypeName value is read
			// from it.
			string[] Strs = info.Split(',');

			string pstypename = "";
			CXML_XMLHelper.XMLHelper.Get_SplicString<string>(Strs, "PSTypeName", '=', ref pstypename);

			// Both branches give 普通推拉窗, so this symbol is used for every dropped object whatever
			// its type name.
			string PType = "普通推拉窗";
			if (pstypename == "平开窗")
			{
				PType = "普通推拉窗";
			}
			m_cur = NewWindow(PType);
			if (m_cur == null)
			{
				m_scene.finshEnd();
			}
			else
			{
				// The raw info string is kept on the window and also parsed by New_ReadInfo before
				// placement starts in DRAW.
				m_cur.N_Info = info;
				m_cur.New_ReadInfo(info);
				m_state = WINDOWS_CREATE_STATE.WINDOWS_CREATE_DRAW;
			}
			
		}

		public override void New_MouseUp_DropObj(PointH downPT)
		{
			if (m_state == WINDOWS_CREATE_STATE.WINDOWS_CREATE_DRAW)//如果是拉动的话，则
			{
				CreateFinish();
			}
		}

		public void CreateFinish()
		{
			// Hold points and the preview are cleared first, whether or not the window is
			// committed.
			m_scene.HoldPoint = null;
			m_cur.N_CalAngle = false;
			m_scene.ResetTempObject();

			if (m_flag == 1 && m_cur.getWall() != null)
			{
				// The window's elevation is made absolute by adding the wall's base height, e.g.
				// 900 on a wall at 3000 gives 3900.
				float zhiheight = m_cur.getWall().m_elev;
				m_cur.elev = m_cur.elev + zhiheight;

				m_cur.lineToWindow();
				m_cur.getWall().addWindow(m_cur);
				addWindow(m_cur);
				m_cur.getWall().DoorToPts();

				//跳级窗文件较特殊，因此重新设定角度
				if (m_cur.objCNname == "弧形窗" || m_cur.objCNname == "普通推拉窗" || m_cur.objCNname == "落地窗")
				{
					//现在我来判断一下  垂直上  垂直下  是否在地坪线内
					PointH Point_ChuiZhi_Up = CalTool.New_CalPoint_ByAngAndLenth(m_cur.Center, 500, Convert.ToSingle(m_cur.WindowAngle - (Math.PI / 2)));
					// Points 500 on each side of the centre along WindowAngle − π/2 are tested;
					// when only the first is inside the ground area the window is turned by π.
					PointH Point_ChuiZhi_Down = CalTool.New_CalPoint_ByAngAndLenth(m_cur.Center, -500, Convert.ToSingle(m_cur.WindowAngle - (Math.PI / 2)));

					bool IsUp = m_scene.getcurhouse().New_TestPointInGround(Point_ChuiZhi_Up);
					bool IsDown = m_scene.getcurhouse().New_TestPointInGround(Point_ChuiZhi_Down);

					if (IsUp == true && IsDown == false)
					{
						m_cur.WindowAngle = Convert.ToSingle(Math.PI + m_cur.WindowAngle);
					}
					
				}
			}
			else
			{
				m_scene.ResetTempObject();
			}

			redraw();
			// Whether added or dropped, the window is released and the operation returns to idle,
			// so the next mousemove(object…) starts a new one.
			m_cur = null;
			m_state = WINDOWS_CREATE_STATE.WINDOWS_CREATE_OPERATE;
			FinishCreate();
		}
	}
}
