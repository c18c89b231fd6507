/*
 * Exposes shape properties as getter and setter pairs over a store returned by xc(). Each value is
 * keyed by a u.fc value and read or written through j. When __nfa6ed0788ba40c67e104cc62() returns
 * true and the stored value differs, each setter calls __n62f9247da873bfbc414461e8(true). The new
 * value is then written either way.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace CyraNia.WPF.ImgEdit
{
	internal abstract class LayerShapeObject : g
	{
		public virtual double __n59e1d0e6e20b9c54d0200eed() {
			return (double)j.ec(this.xc(), u.fc(-819945253));
		}

		public virtual void __n59e1d0e6e20b9c54d0200eed(double e) {
			// Only positive values pass this test, so 0, -1 and NaN all fall through to the throw
			// below.
			if (e > 0.0) {
				if (this.__nfa6ed0788ba40c67e104cc62()) {
					// Equals compares the stored value with the new one, so setting 2.0 over a
					// stored 2.0 skips the flag call.
					if (!j.ec(this.xc(), u.fc(-819945253)).Equals(e)) {
						this.__n62f9247da873bfbc414461e8(true);
					}
				}
				j.ec(this.xc(), u.fc(-819945253), e);
				return;
			}
			// Nothing is written on this path, so the previous value stays in place.
			throw new ArgumentOutOfRangeException(u.fc(-819945253), u.fc(-819945269));
		}

		public virtual Color __n2f8d47e5a1a23ac844d78927() {
			return j.xs(this.xc(), u.fc(-819945234));
		}

		public virtual void __n59e1d0e6e20b9c54d0200eed(Color e) {
			if (this.__nfa6ed0788ba40c67e104cc62()) {
				if (!j.xs(this.xc(), u.fc(-819945234)).Equals(e)) {
					this.__n62f9247da873bfbc414461e8(true);
				}
			}
			j.ec(this.xc(), u.fc(-819945234), e);
		}

		public virtual bool __n7f8afcfd4617ad37cf79a50b() {
			return (bool)j.ec(this.xc(), u.fc(-819945442));
		}

		public virtual void __n59e1d0e6e20b9c54d0200eed(bool e) {
			if (this.__nfa6ed0788ba40c67e104cc62()) {
				if (!j.ec(this.xc(), u.fc(-819945442)).Equals(e)) {
					this.__n62f9247da873bfbc414461e8(true);
				}
			}
			j.ec(this.xc(), u.fc(-819945442), e);
		}

		public virtual Color __n6d62a73241f6c9530a9b7842() {
			return j.xs(this.xc(), u.fc(-819945453));
		}

		public virtual void __n6d62a73241f6c9530a9b7842(Color e) {
			if (this.__nfa6ed0788ba40c67e104cc62()) {
				if (!j.xs(this.xc(), u.fc(-819945453)).Equals(e)) {
					this.__n62f9247da873bfbc414461e8(true);
				}
			}
			j.ec(this.xc(), u.fc(-819945453), e);
		}

		public virtual byte __n04609898e54ecbd38a05741d() {
			return (byte)j.ec(this.xc(), u.fc(-819945469));
		}

		public virtual void __n59e1d0e6e20b9c54d0200eed(byte e) {
			if (this.__nfa6ed0788ba40c67e104cc62()) {
				if (!j.ec(this.xc(), u.fc(-819945469)).Equals(e)) {
					this.__n62f9247da873bfbc414461e8(true);
				}
			}
			j.ec(this.xc(), u.fc(-819945469), e);
		}
	}
}
