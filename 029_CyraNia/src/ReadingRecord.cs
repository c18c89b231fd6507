/*
 * Holds one record's values in private fields behind get/set method pairs. Getters are public,
 * while setters are protected internal, which in a sealed class amounts to code in the same
 * assembly. Two getters derive ratios from the hits/total and successes/attempts pairs, and the
 * two list getters hand out the stored lists themselves.
 */
using System;
using System.Drawing;

sealed class ReadingRecord
{
	public ReadingRecord() {
	}

	public int GetId() {
		return this.id;
	}

	protected internal void SetId(int h) {
		this.id = h;
	}

	public string GetTitle() {
		return this.title;
	}

	protected internal void SetTitle(string h) {
		this.title = h;
	}

	public string GetLabel() {
		return this.label;
	}

	protected internal void SetLabel(string h) {
		this.label = h;
	}

	public DateTime GetCreated() {
		return this.created;
	}

	protected internal void SetCreated(DateTime h) {
		this.created = h;
	}

	public string GetNotes() {
		return this.notes;
	}

	protected internal void SetNotes(string h) {
		this.notes = h;
	}

	public TimeSpan GetDuration() {
		return this.duration;
	}

	protected internal void SetDuration(TimeSpan h) {
		this.duration = h;
	}

	public string GetCategory() {
		return this.category;
	}

	protected internal void SetCategory(string h) {
		this.category = h;
	}

	public string GetSource() {
		return this.source;
	}

	protected internal void SetSource(string h) {
		this.source = h;
	}

	public Color GetTint() {
		return this.tint;
	}

	protected internal void SetTint(Color h) {
		this.tint = h;
	}

	public int GetHits() {
		return this.hits;
	}

	protected internal void SetHits(int h) {
		this.hits = h;
	}

	public int GetTotal() {
		return this.total;
	}

	protected internal void SetTotal(int h) {
		this.total = h;
	}

	/// <summary>
	/// Divides hits by total in float; for example, 3 hits of 4 gives 0.75. A total of zero or
	/// below returns 0 rather than dividing.
	/// </summary>
	public float GetHitRatio() {
		float result;
		if (this.total > 0) {
			result = (float)this.hits / (float)this.total;
		}
		else {
			result = 0f;
		}
		return result;
	}

	public int GetSuccesses() {
		return this.successes;
	}

	protected internal void SetSuccesses(int h) {
		this.successes = h;
	}

	public int GetAttempts() {
		return this.attempts;
	}

	protected internal void SetAttempts(int h) {
		this.attempts = h;
	}

	/// <summary>
	/// Rounds to one decimal with Math.Round's default to-even midpoint rule: 2 of 3 gives 0.7, and
	/// 1 of 4 gives 0.2. With no attempts it returns 1, not 0 as GetHitRatio does.
	/// </summary>
	public float GetSuccessRate() {
		float result;
		if (this.attempts > 0) {
			result = (float)Math.Round((double)((float)this.successes / (float)this.attempts), 1);
		}
		else {
			result = 1f;
		}
		return result;
	}

	public int GetRank() {
		return this.rank;
	}

	protected internal void SetRank(int h) {
		this.rank = h;
	}

	public int GetLevel() {
		return this.level;
	}

	protected internal void SetLevel(int h) {
		this.level = h;
	}

	public int GetWeight() {
		return this.weight;
	}

	protected internal void SetWeight(int h) {
		this.weight = h;
	}

	public int GetScore() {
		return this.score;
	}

	protected internal void SetScore(int h) {
		this.score = h;
	}

	/// <summary>
	/// Returns the stored list, not a copy, so a caller's additions change this record.
	/// </summary>
	public System.Collections.Generic.List<int> GetValues() {
		return this.values;
	}

	public System.Collections.Generic.List<Color> GetColors() {
		return this.colors;
	}

	private int id;

	private string title = "";

	private string label = "";

	/// <summary>
	/// Set when the record is constructed, in local time.
	/// </summary>
	private DateTime created = DateTime.Now;

	private string notes = "";

	private TimeSpan duration = TimeSpan.Zero;

	private string category = "";

	private string source = "";

	/// <summary>
	/// Color.Empty marks that no tint has been assigned.
	/// </summary>
	private Color tint = Color.Empty;

	private int hits;

	private int total;

	private int successes;

	private int attempts;

	private int rank;

	private int level;

	private int weight;

	private int score;

	private System.Collections.Generic.List<int> values = new System.Collections.Generic.List<int>();

	private System.Collections.Generic.List<Color> colors = new System.Collections.Generic.List<Color>();
}
