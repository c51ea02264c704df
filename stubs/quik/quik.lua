-- A stand-in for the QUIK trading terminal and its Lua bridge script, for runs and tests on this
-- machine (neither can be had here). It is the server side of QuikLuaConnector's two loopback
-- sockets: IO answers each request line with one reply line, CB pushes the terminal's callbacks.
-- RunScript requests run in a sandbox against a small fake terminal API over the data file beside
-- it (classes, securities, order books, accounts, limits, candles); transactions create orders,
-- stop orders and trades, and prices move along the candle data on a timer.
-- Text on the wire is cp1251, one JSON object per '\n'-terminated line.
--
-- lua5.4 quik.lua [--cfg QuikLuaConnector.cfg] [--io PORT] [--cb PORT] [--version X.X.X.X]
--                 [--data data.json] [--tick MS]
-- Ports default to those of --cfg, else 5000/5001; the bridge version defaults to the
-- <AssemblyVersion> of QuikLuaConnector/QuikLuaConnector.csproj.

local socket = require("socket")
local cjson = require("cjson")
cjson.encode_sparse_array(true)

local dir = arg[0]:match("^(.*)/[^/]*$") or "."
local opt, i = {}, 1
while arg[i] do
    local k = arg[i]:match("^%-%-(.+)$")
    if not k or not arg[i + 1] then error("usage: lua5.4 quik.lua [--cfg F] [--io P] [--cb P] [--version V] [--data F] [--tick MS]") end
    opt[k], i = arg[i + 1], i + 2
end

local function readfile(p)
    local f = io.open(p, "rb")
    if not f then return nil end
    local s = f:read("a") f:close() return s
end

local io_port, cb_port = 5000, 5001
if opt.cfg then
    local c = cjson.decode((assert(readfile(opt.cfg), "no " .. opt.cfg)))
    io_port, cb_port = math.tointeger(c.IO_Port), math.tointeger(c.CB_Port)
end
io_port, cb_port = tonumber(opt.io) or io_port, tonumber(opt.cb) or cb_port
local script_version = opt.version or (readfile(dir .. "/../../QuikLuaConnector/QuikLuaConnector.csproj") or "")
    :match("<AssemblyVersion>%s*([%d%.]+)%s*</AssemblyVersion>") or "1.0.0.0"
local tick = (tonumber(opt.tick) or 1000) / 1000

-- The data file is UTF-8; the terminal speaks cp1251.
local function cp(s)
    return (s:gsub("[\xC0-\xDF][\x80-\xBF]", function(ch)
        local c = utf8.codepoint(ch)
        if c >= 0x410 and c <= 0x44F then return string.char(c - 0x410 + 0xC0) end
        return c == 0x401 and "\xA8" or c == 0x451 and "\xB8" or "?"
    end))
end
local function recode(v)
    if type(v) == "string" then return cp(v) end
    if type(v) == "number" then return math.tointeger(v) or v end
    if type(v) == "table" then local r = {} for k, x in pairs(v) do r[k] = recode(x) end return r end
    return v
end
local data = recode(cjson.decode(assert(readfile(opt.data or dir .. "/data.json"))))

---------------------------------------------------------------------------------------------------
-- helpers

local now = socket.gettime
local function fmt(x, scale) return string.format("%." .. scale .. "f", x) end
local function round(x, scale) return tonumber(fmt(x, scale)) end
local function ymd(t) return math.tointeger(tonumber(os.date("%Y%m%d", math.floor(t)))) end
local function dt(t)
    local d = os.date("*t", math.floor(t))
    local ms = math.floor(t % 1 * 1000)
    return { year = d.year, month = d.month, day = d.day, week_day = d.wday - 1, hour = d.hour, min = d.min, sec = d.sec, ms = ms, mcs = ms * 1000 }
end
local function zero_dt() return { year = 0, month = 0, day = 0, week_day = 0, hour = 0, min = 0, sec = 0, ms = 0, mcs = 0 } end
local function copy(v)
    if type(v) ~= "table" then return v end
    local r = {} for k, x in pairs(v) do r[k] = copy(x) end return r
end
-- Gives every listed key a value, so rows carry the terminal's full field set.
local function fill(row, strings, numbers)
    for k in (strings or ""):gmatch("%S+") do if row[k] == nil then row[k] = "" end end
    for k in (numbers or ""):gmatch("%S+") do if row[k] == nil then row[k] = 0 end end
    return row
end
local function find(tbl, pred) for n, r in ipairs(tbl) do if pred(r) then return r, n end end end

---------------------------------------------------------------------------------------------------
-- terminal tables

local T = { firms = data.firms, classes = {}, securities = {}, trade_accounts = {}, money_limits = {}, depo_limits = {},
    futures_client_limits = {}, futures_client_holding = {}, orders = {}, stop_orders = {}, trades = {}, all_trades = {} }
local futures_class, M, markets = {}, {}, {}
local info = data.info
local seq = { order = 1000000, stop = 2000000, trade = 5000000 }
local function nextn(k) seq[k] = seq[k] + 1 return seq[k] end
local MONEY = { "currcode tag firmid client_code", "openbal openlimit currentbal currentlimit locked locked_value_coef locked_margin_value leverage limit_kind wa_position_price orders_collateral positions_collateral" }
local DEPO = { "sec_code trdaccid firmid client_code", "openbal openlimit currentbal currentlimit locked_sell locked_buy locked_buy_value locked_sell_value wa_position_price limit_kind" }
local HOLDING = { "firmid trdaccid sec_code", "type startbuy startsell startnet todaybuy todaysell totalnet openbuys opensells cbplused cbplplanned varmargin avrposnprice positionvalue real_varmargin total_varmargin session_status" }

for _, c in ipairs(data.classes) do
    futures_class[c.code], c.futures = c.futures, nil
    c.nsecs = 0
    T.classes[#T.classes + 1] = fill(c, "", "npars nsecs")
end
for _, a in ipairs(data.trade_accounts) do
    T.trade_accounts[#T.trade_accounts + 1] = fill(a, "class_codes firmid trdaccid description main_trdaccid bankid_t0 bankid_tplus depunitid depaccid bank_acc_id", "fullcoveredsell trdacc_type status firmuse")
end
for _, r in ipairs(data.money_limits) do r.currentbal = r.currentbal or r.openbal T.money_limits[#T.money_limits + 1] = fill(r, MONEY[1], MONEY[2]) end
for _, r in ipairs(data.depo_limits) do r.currentbal = r.currentbal or r.openbal T.depo_limits[#T.depo_limits + 1] = fill(r, DEPO[1], DEPO[2]) end
for _, r in ipairs(data.futures_client_limits) do
    T.futures_client_limits[#T.futures_client_limits + 1] = fill(r, "firmid trdaccid currcode", "limit_type liquidity_coef cbp_prev_limit cbplimit cbplused cbplplanned varmargin accruedint cbplused_for_orders cbplused_for_positions options_premium ts_comission kgo real_varmargin")
end
for _, r in ipairs(data.futures_client_holding) do r.totalnet = r.totalnet or r.startnet T.futures_client_holding[#T.futures_client_holding + 1] = fill(r, HOLDING[1], HOLDING[2]) end

-- Each security gets a market: M1 history ending at the current minute, a price path through its
-- candles (open, low/high, close) that the timer walks, and an order book around the last price.
local base = math.floor(now() / 60) * 60
for _, s in ipairs(data.securities) do
    local class = find(T.classes, function(c) return c.code == s.class_code end)
    local m = { params = s.params or {}, bookq = s.book, hist = {}, ticks = {}, path = {}, pathq = {}, pos = 0,
        futures = futures_class[s.class_code], voltoday = 0, valtoday = 0, numtrades = 0 }
    s.params, s.book, s.candles, m.candles = nil, nil, nil, s.candles
    s.class_name, s.trade_currency = class.name, s.trade_currency or "SUR"
    m.row = fill(s, "code name short_name class_code class_name face_unit isin_code regnumber base_active_classcode base_active_seccode trade_currency",
        "face_value scale mat_date lot_size min_price_step nextcoupon couponperiod couponvalue accruedint buybackdate buybackprice list_level qty_scale")
    m.scale, m.step, m.lot = s.scale, s.min_price_step, s.lot_size
    for n, c in ipairs(m.candles) do
        m.hist[n] = { t = base - (#m.candles - n + 1) * 60, o = c[1], h = c[2], l = c[3], c = c[4], v = c[5] }
        m.voltoday, m.valtoday, m.numtrades = m.voltoday + c[5], m.valtoday + c[4] * c[5] * m.lot, m.numtrades + 1
        local up = c[4] >= c[1]
        for _, p in ipairs({ c[1], up and c[3] or c[2], up and c[2] or c[3], c[4] }) do
            m.path[#m.path + 1], m.pathq[#m.pathq + 1] = p, math.max(1, c[5] // 4)
        end
    end
    m.open, m.last = m.hist[1].o, m.hist[#m.hist].c
    m.high, m.low = m.last, m.last
    for _, c in ipairs(m.hist) do m.high, m.low = math.max(m.high, c.h), math.min(m.low, c.l) end
    class.nsecs = class.nsecs + 1
    T.securities[#T.securities + 1] = m.row
    M[s.class_code .. "|" .. s.code] = m
    markets[#markets + 1] = m
end
local function market(c, s) return M[tostring(c) .. "|" .. tostring(s)] end
local function key(r) return r.class_code .. "|" .. r.sec_code end

local function make_book(m)
    m.bid, m.offer = {}, {}
    local n = #m.bookq
    for k = 1, n do
        m.bid[k] = { price = round(m.last - k * m.step, m.scale), quantity = m.bookq[k] }
        m.offer[k] = { price = round(m.last + k * m.step, m.scale), quantity = m.bookq[n - k + 1] }
    end
end
for _, m in ipairs(markets) do make_book(m) end
for _, h in ipairs(T.futures_client_holding) do
    local m = find(markets, function(x) return x.row.code == h.sec_code end)
    h.cbplused = math.abs(h.totalnet) * (m.params.BUYDEPO or 0)
    local lim = find(T.futures_client_limits, function(r) return r.trdaccid == h.trdaccid end)
    if lim then lim.cbplused = lim.cbplused + h.cbplused end
end

---------------------------------------------------------------------------------------------------
-- callbacks (CB)

local cb_c
local function send(c, s)
    c:settimeout(5)
    local ok = c:send(s)
    c:settimeout(0)
    return ok
end
local function push(func, payload)
    if not cb_c then return end
    if not send(cb_c, cjson.encode({ func = func, data = payload }) .. "\n") then cb_c:close() cb_c = nil end
end

local subs
local function reset_subs() subs = { param = {}, quote = {}, alltrade = {}, ds = {}, l2 = {} } end
reset_subs()

---------------------------------------------------------------------------------------------------
-- candles and parameters

-- Start of the interval (minutes; 0 = ticks) that time t falls in.
local function bucket(t, interval)
    local d = os.date("*t", t)
    if interval == 23200 then return os.time({ year = d.year, month = d.month, day = 1, hour = 0 }) end
    local midnight = os.time({ year = d.year, month = d.month, day = d.day, hour = 0 })
    if interval == 10080 then return midnight - (d.wday + 5) % 7 * 86400 end
    if interval == 1440 then return midnight end
    return midnight + (t - midnight) // (interval * 60) * interval * 60
end
local INTERVALS = { INTERVAL_TICK = 0, INTERVAL_M1 = 1, INTERVAL_M2 = 2, INTERVAL_M3 = 3, INTERVAL_M4 = 4, INTERVAL_M5 = 5,
    INTERVAL_M6 = 6, INTERVAL_M10 = 10, INTERVAL_M15 = 15, INTERVAL_M20 = 20, INTERVAL_M30 = 30, INTERVAL_H1 = 60,
    INTERVAL_H2 = 120, INTERVAL_H4 = 240, INTERVAL_D1 = 1440, INTERVAL_W1 = 10080, INTERVAL_MN1 = 23200 }
local valid_interval = {}
for _, v in pairs(INTERVALS) do valid_interval[v] = true end

local function candles(m, interval)
    if interval == 0 then return m.ticks end
    if interval == 1 then return m.hist end
    local out = {}
    for _, c in ipairs(m.hist) do
        local b, cur = bucket(c.t, interval), out[#out]
        if cur and cur.t == b then
            cur.h, cur.l, cur.c, cur.v = math.max(cur.h, c.h), math.min(cur.l, c.l), c.c, cur.v + c.v
        else
            out[#out + 1] = { t = b, o = c.o, h = c.h, l = c.l, c = c.c, v = c.v }
        end
    end
    return out
end

local function num(v, scale) local s = fmt(v, scale) return 1, s, s end
local function long(v) local s = fmt(v, 0) return 2, s, s end
local function str(s) return 3, s, s end
local function date(v) return 6, tostring(v), v > 0 and ("%02d.%02d.%04d"):format(v % 100, v // 100 % 100, v // 10000) or "" end
local function open_interest(m)
    local n = 0
    for _, h in ipairs(T.futures_client_holding) do if h.sec_code == m.row.code then n = n + math.abs(h.totalnet) end end
    return n
end
local function prev(m) return m.params.PREVPRICE or m.open end
local function limit(m, k) return round(math.floor(prev(m) * k / m.step + 0.5) * m.step, m.scale) end
local PARAMS = {
    LAST = function(m) return num(m.last, m.scale) end,
    BID = function(m) return num(m.bid[1].price, m.scale) end,
    OFFER = function(m) return num(m.offer[1].price, m.scale) end,
    OPEN = function(m) return num(m.open, m.scale) end,
    HIGH = function(m) return num(m.high, m.scale) end,
    LOW = function(m) return num(m.low, m.scale) end,
    PREVPRICE = function(m) return num(prev(m), m.scale) end,
    CHANGE = function(m) return num(m.last - prev(m), m.scale) end,
    LASTCHANGE = function(m) return num((m.last - prev(m)) / prev(m) * 100, 2) end,
    PRICEMAX = function(m) return num(limit(m, 1.2), m.scale) end,
    PRICEMIN = function(m) return num(limit(m, 0.8), m.scale) end,
    NUMTRADES = function(m) return long(m.numtrades) end,
    VOLTODAY = function(m) return long(m.voltoday) end,
    VALTODAY = function(m) return num(m.valtoday, 2) end,
    SEC_PRICE_STEP = function(m) return num(m.step, m.scale) end,
    SEC_SCALE = function(m) return long(m.scale) end,
    LOTSIZE = function(m) return long(m.lot) end,
    STEPPRICE = function(m) return num(m.params.STEPPRICE or m.step, 5) end,
    BUYDEPO = function(m) return num(m.params.BUYDEPO or 0, 2) end,
    SELLDEPO = function(m) return num(m.params.SELLDEPO or 0, 2) end,
    SETTLEPRICE = function(m) return num(m.futures and m.last or 0, m.scale) end,
    NUMCONTRACTS = function(m) return long(open_interest(m)) end,
    MAT_DATE = function(m) return date(m.row.mat_date) end,
    NEXTCOUPON = function(m) return date(m.row.nextcoupon) end,
    COUPONVALUE = function(m) return num(m.row.couponvalue, 2) end,
    COUPONPERIOD = function(m) return long(m.row.couponperiod) end,
    ACCRUEDINT = function(m) return num(m.row.accruedint, 2) end,
    SEC_FACE_VALUE = function(m) return num(m.row.face_value, 2) end,
    SEC_FACE_UNIT = function(m) return str(m.row.face_unit) end,
    STATUS = function() return 4, "1", cp("торгуется") end,
    TRADINGSTATUS = function() return 4, "1", cp("открыта") end,
    SHORTNAME = function(m) return str(m.row.short_name) end,
    LONGNAME = function(m) return str(m.row.name) end,
    CODE = function(m) return str(m.row.code) end,
    CLASS_CODE = function(m) return str(m.row.class_code) end,
}
PARAMS.STEPPRICET, PARAMS.CURSTEPPRICE = PARAMS.STEPPRICE, PARAMS.STEPPRICE
local function param(m, name)
    local f = m and PARAMS[tostring(name):upper()]
    if not f then return { param_type = "0", param_value = "", param_image = "", result = "0" } end
    local ty, v, img = f(m)
    return { param_type = tostring(ty), param_value = v, param_image = img, result = "1" }
end
local function quotes(m)
    local q = { bid_count = tostring(#m.bid), offer_count = tostring(#m.offer), bid = {}, offer = {} }
    for k = #m.bid, 1, -1 do q.bid[#q.bid + 1] = { price = fmt(m.bid[k].price, m.scale), quantity = tostring(m.bid[k].quantity) } end
    for k = 1, #m.offer do q.offer[k] = { price = fmt(m.offer[k].price, m.scale), quantity = tostring(m.offer[k].quantity) } end
    return q
end

-- Records a trade on the market: candles, day figures and the anonymous trades table.
local function market_trade(m, price, qty, sell, t, num_)
    local minute, last = t - t % 60, m.hist[#m.hist]
    if last.t == minute then
        last.h, last.l, last.c, last.v = math.max(last.h, price), math.min(last.l, price), price, last.v + qty
    else
        m.hist[#m.hist + 1] = { t = minute, o = price, h = price, l = price, c = price, v = qty }
    end
    m.ticks[#m.ticks + 1] = { t = t, o = price, h = price, l = price, c = price, v = qty }
    m.last = price
    m.high, m.low = math.max(m.high, price), math.min(m.low, price)
    m.voltoday, m.valtoday, m.numtrades = m.voltoday + qty, m.valtoday + price * qty * m.lot, m.numtrades + 1
    local row = { trade_num = num_ or nextn("trade"), flags = sell and 1 or 2, price = price, qty = qty, value = price * qty * m.lot,
        accruedint = 0, yield = 0, settlecode = "", reporate = 0, repovalue = 0, repo2value = 0, repoterm = 0,
        open_interest = m.futures and open_interest(m) or 0, period = 1, exchange_code = "MOEX",
        class_code = m.row.class_code, sec_code = m.row.code, datetime = dt(t) }
    T.all_trades[#T.all_trades + 1] = row
    if subs.alltrade[key(row)] then push("OnAllTrade", row) end
end

---------------------------------------------------------------------------------------------------
-- orders, trades, positions

local ORDER = { "brokerref userid firmid account client_code sec_code class_code exchange_code bank_acc_id settlecode settle_currency price_currency",
    "order_num flags price qty balance value accruedint yield trans_id price2 uid canceled_uid activation_time linkedorder expiry ext_order_flags awg_price filled_value visible min_qty exec_type" }
local TRADE = { "brokerref userid firmid account settlecode cpfirmid client_code settle_currency trade_currency exchange_code station_id sec_code class_code bank_acc_id clearing_bank_accid clearing_firmid system_ref",
    "trade_num order_num price qty value accruedint yield price2 reporate accrued2 repovalue repo2value start_discount lower_discount upper_discount block_securities clearing_comission exchange_comission tech_center_comission settle_date broker_comission linked_trade period trans_id kind uid flags" }
local stop_extra = {}

local function reply(tr, status, msg, o)
    push("OnTransReply", { trans_id = math.tointeger(tonumber(tr.TRANS_ID)) or 0, status = status, result_msg = cp(msg), datetime = dt(now()),
        uid = math.tointeger(tonumber(info.USERID)) or 0, userid = info.USER or "", flags = o and o.flags or 0, order_num = o and o.order_num or 0,
        price = o and o.price or tonumber(tr.PRICE) or 0, quantity = o and o.qty or math.tointeger(tonumber(tr.QUANTITY)) or 0, balance = o and o.balance or 0,
        account = tr.ACCOUNT or "", client_code = tr.CLIENT_CODE or "", brokerref = tr.COMMENT or "", class_code = tr.CLASSCODE or "",
        sec_code = tr.SECCODE or "", error_code = status == 3 and 0 or 1, error_source = status == 3 and 0 or 3 })
end

-- A fill moves the depo and money limits (stocks) or the futures position and its margin.
local function position(m, o, sell, price, value)
    local sign = sell and -1 or 1
    if m.futures then
        local h = find(T.futures_client_holding, function(r) return r.trdaccid == o.account and r.sec_code == o.sec_code end)
        if not h then
            h = fill({ firmid = o.firmid, trdaccid = o.account, sec_code = o.sec_code }, HOLDING[1], HOLDING[2])
            T.futures_client_holding[#T.futures_client_holding + 1] = h
        end
        local net = h.totalnet + sign * o.qty
        if net == 0 then h.avrposnprice = 0
        elseif h.totalnet * sign >= 0 then h.avrposnprice = (h.avrposnprice * math.abs(h.totalnet) + price * o.qty) / math.abs(net)
        elseif net * h.totalnet < 0 then h.avrposnprice = price end
        h.totalnet = net
        if sell then h.todaysell = h.todaysell + o.qty else h.todaybuy = h.todaybuy + o.qty end
        h.cbplused = math.abs(net) * (m.params.BUYDEPO or 0)
        h.positionvalue = math.abs(net) * price * (m.params.STEPPRICE or m.step) / m.step
        push("OnFuturesClientHolding", h)
        local lim = find(T.futures_client_limits, function(r) return r.trdaccid == o.account end)
        if lim then
            lim.cbplused = 0
            for _, r in ipairs(T.futures_client_holding) do if r.trdaccid == o.account then lim.cbplused = lim.cbplused + r.cbplused end end
            push("OnFuturesLimitChange", lim)
        end
        return
    end
    local pieces = o.qty * m.lot
    local kinds = {}
    for _, r in ipairs(T.money_limits) do
        if r.client_code == o.client_code and r.firmid == o.firmid then
            r.currentbal = r.currentbal - sign * value
            kinds[#kinds + 1] = r.limit_kind
            push("OnMoneyLimit", r)
        end
    end
    local depo = {}
    for _, r in ipairs(T.depo_limits) do
        if r.client_code == o.client_code and r.sec_code == o.sec_code and r.trdaccid == o.account then depo[#depo + 1] = r end
    end
    if #depo == 0 then
        for _, k in ipairs(#kinds > 0 and kinds or { 0 }) do
            depo[#depo + 1] = fill({ firmid = o.firmid, client_code = o.client_code, trdaccid = o.account, sec_code = o.sec_code, limit_kind = k }, DEPO[1], DEPO[2])
            T.depo_limits[#T.depo_limits + 1] = depo[#depo]
        end
    end
    for _, r in ipairs(depo) do
        local bal = r.currentbal + sign * pieces
        if bal == 0 then r.wa_position_price = 0
        elseif not sell and r.currentbal >= 0 then r.wa_position_price = (r.wa_position_price * r.currentbal + price * pieces) / bal end
        r.currentbal = bal
        push("OnDepoLimit", r)
    end
end

local function execute(o, price)
    local m, sell, t = market(o.class_code, o.sec_code), o.flags & 4 ~= 0, now()
    local value = price * o.qty * m.lot
    o.balance, o.flags = 0, o.flags & ~1
    local tr = fill({ trade_num = nextn("trade"), order_num = o.order_num, brokerref = o.brokerref, userid = o.userid, firmid = o.firmid,
        account = o.account, price = price, qty = o.qty, value = value, client_code = o.client_code, settle_date = ymd(t),
        settle_currency = "SUR", trade_currency = "SUR", exchange_code = "MOEX", sec_code = o.sec_code, class_code = o.class_code,
        datetime = dt(t), canceled_datetime = zero_dt(), trans_id = o.trans_id, kind = 1, period = 1, flags = sell and 4 or 0, uid = o.uid }, TRADE[1], TRADE[2])
    T.trades[#T.trades + 1] = tr
    market_trade(m, price, o.qty, sell, t, tr.trade_num)
    push("OnTrade", tr)
    push("OnOrder", o)
    position(m, o, sell, price, value)
end

-- An active order that crosses the book fills: a new one at the best opposite price, a resting
-- one (the book came to it) at its own price.
local function match(o, new)
    if o.flags & 1 == 0 then return end
    local m, sell = market(o.class_code, o.sec_code), o.flags & 4 ~= 0
    local best = sell and m.bid[1].price or m.offer[1].price
    if (sell and o.price <= best) or (not sell and o.price >= best) then execute(o, new and best or o.price) end
end

local function cancel(o)
    o.flags = (o.flags & ~1) | 2
    o.withdraw_datetime = dt(now())
    push("OnOrder", o)
end

local function place(m, tr, price, trans_id, acc)
    local t = now()
    local o = fill({ order_num = nextn("order"), flags = 1 | 8 | (tr.OPERATION == "S" and 4 or 0), price = price,
        qty = math.tointeger(tonumber(tr.QUANTITY)), value = price * tonumber(tr.QUANTITY) * m.lot, trans_id = trans_id,
        account = tr.ACCOUNT, client_code = tr.CLIENT_CODE or tr.ACCOUNT, firmid = acc.firmid, brokerref = tr.COMMENT,
        userid = info.USER, uid = math.tointeger(tonumber(info.USERID)), sec_code = m.row.code, class_code = m.row.class_code,
        exchange_code = "MOEX", datetime = dt(t), withdraw_datetime = zero_dt(), visible = tonumber(tr.QUANTITY) }, ORDER[1], ORDER[2])
    o.balance = o.qty
    T.orders[#T.orders + 1] = o
    return o
end

-- Business checks of an order-like transaction; replies status 4 and returns nil when it fails.
local function check(tr)
    local m = market(tr.CLASSCODE, tr.SECCODE)
    if not m then return reply(tr, 4, "Неизвестный инструмент " .. tr.CLASSCODE .. ":" .. tr.SECCODE) end
    local acc = find(T.trade_accounts, function(a) return a.trdaccid == tr.ACCOUNT and a.class_codes:find("|" .. tr.CLASSCODE .. "|", 1, true) end)
    if not acc then return reply(tr, 4, "Счёт " .. tr.ACCOUNT .. " не найден для класса " .. tr.CLASSCODE) end
    if math.tointeger(tonumber(tr.QUANTITY)) == nil or tonumber(tr.QUANTITY) <= 0 then return reply(tr, 4, "Неверное количество") end
    local p = tonumber(tr.PRICE)
    if p and p ~= 0 and (p < limit(m, 0.8) or p > limit(m, 1.2)) then return reply(tr, 4, "Цена вне допустимого диапазона") end
    return m, acc
end

local ACTIONS = {}
ACTIONS.NEW_ORDER = function(tr)
    local m, acc = check(tr)
    if not m then return end
    local price = tonumber(tr.PRICE)
    if tr.TYPE == "M" then price = tr.OPERATION == "S" and m.bid[1].price or m.offer[1].price end
    local o = place(m, tr, price, math.tointeger(tonumber(tr.TRANS_ID)), acc)
    reply(tr, 3, ("Заявка %d успешно зарегистрирована"):format(o.order_num), o)
    push("OnOrder", o)
    match(o, true)
end
ACTIONS.KILL_ORDER = function(tr)
    local o = find(T.orders, function(r) return r.order_num == tonumber(tr.ORDER_KEY) and r.class_code == tr.CLASSCODE end)
    if not o or o.flags & 1 == 0 then return reply(tr, 4, "Не найдена активная заявка " .. tr.ORDER_KEY) end
    reply(tr, 3, ("Заявка %d снята, снятый остаток %d"):format(o.order_num, o.balance), o)
    cancel(o)
end
local STOP_TYPES = { SIMPLE_STOP_ORDER = 1, WITH_LINKED_LIMIT_ORDER = 3, TAKE_PROFIT_STOP_ORDER = 6, TAKE_PROFIT_AND_STOP_LIMIT_ORDER = 9 }
ACTIONS.NEW_STOP_ORDER = function(tr)
    local m, acc = check(tr)
    if not m then return end
    local sot = STOP_TYPES[tr.STOP_ORDER_KIND or "SIMPLE_STOP_ORDER"]
    if not sot then return reply(tr, 4, "Неподдерживаемый тип стоп-заявки " .. tr.STOP_ORDER_KIND) end
    local sell, t = tr.OPERATION == "S", now()
    local take = sot == 6 or sot == 9
    local expiry = tr.EXPIRY_DATE == "TODAY" and ymd(t) or math.tointeger(tonumber(tr.EXPIRY_DATE or "")) or 0
    local so = fill({ order_num = nextn("stop"), trans_id = math.tointeger(tonumber(tr.TRANS_ID)), flags = 1 | 8 | (sell and 4 or 0),
        sec_code = m.row.code, class_code = m.row.class_code, account = tr.ACCOUNT, client_code = tr.CLIENT_CODE or tr.ACCOUNT,
        firmid = acc.firmid, brokerref = tr.COMMENT, qty = math.tointeger(tonumber(tr.QUANTITY)), price = tonumber(tr.PRICE) or 0,
        condition = (sell ~= take) and 4 or 5, condition_price = tonumber(tr.STOPPRICE), condition_price2 = tonumber(tr.STOPPRICE2) or 0,
        stop_order_type = sot, offset = tonumber(tr.OFFSET) or 0, spread = tonumber(tr.SPREAD) or 0, expiry = expiry,
        order_date_time = dt(t), withdraw_datetime = zero_dt(), uid = math.tointeger(tonumber(info.USERID)) },
        "brokerref account client_code firmid sec_code class_code", "linkedorder co_order_num co_order_price stopflags balance")
    so.balance = so.qty
    stop_extra[so.order_num] = { offset_pct = tr.OFFSET_UNITS == "PERCENTS", spread_pct = tr.SPREAD_UNITS == "PERCENTS" }
    T.stop_orders[#T.stop_orders + 1] = so
    reply(tr, 3, ("Стоп-заявка %d успешно зарегистрирована"):format(so.order_num), so)
    if sot == 3 then
        local co = place(m, { QUANTITY = tr.QUANTITY, OPERATION = tr.OPERATION, ACCOUNT = tr.ACCOUNT, CLIENT_CODE = tr.CLIENT_CODE, COMMENT = tr.COMMENT },
            tonumber(tr.LINKED_ORDER_PRICE), so.trans_id, acc)
        so.co_order_num, so.co_order_price = co.order_num, co.price
        push("OnStopOrder", so)
        push("OnOrder", co)
        match(co, true)
    else
        push("OnStopOrder", so)
    end
end
ACTIONS.KILL_STOP_ORDER = function(tr)
    local so = find(T.stop_orders, function(r) return r.order_num == tonumber(tr.STOP_ORDER_KEY) and r.class_code == tr.CLASSCODE end)
    if not so or so.flags & 1 == 0 then return reply(tr, 4, "Не найдена активная стоп-заявка " .. tr.STOP_ORDER_KEY) end
    so.flags, so.withdraw_datetime = (so.flags & ~1) | 2, dt(now())
    reply(tr, 3, ("Стоп-заявка %d снята"):format(so.order_num), so)
    push("OnStopOrder", so)
    local co = so.co_order_num ~= 0 and find(T.orders, function(r) return r.order_num == so.co_order_num end)
    if co and co.flags & 1 ~= 0 then cancel(co) end
end
local REQUIRED = { NEW_ORDER = "CLASSCODE SECCODE ACCOUNT OPERATION QUANTITY PRICE", KILL_ORDER = "CLASSCODE SECCODE ORDER_KEY",
    NEW_STOP_ORDER = "CLASSCODE SECCODE ACCOUNT OPERATION QUANTITY STOPPRICE", KILL_STOP_ORDER = "CLASSCODE SECCODE STOP_ORDER_KEY" }
local NUMERIC = { TRANS_ID = true, QUANTITY = true, PRICE = true, STOPPRICE = true, STOPPRICE2 = true, ORDER_KEY = true, STOP_ORDER_KEY = true, OFFSET = true, SPREAD = true, LINKED_ORDER_PRICE = true }

-- Checks a stop order against the last price; when it fires, its limit order goes to the book.
local function check_stop(so, m)
    local last, sell, x, price = m.last, so.flags & 4 ~= 0, stop_extra[so.order_num]
    local co = so.co_order_num ~= 0 and find(T.orders, function(r) return r.order_num == so.co_order_num end)
    if co and co.flags & 3 == 0 then
        so.flags, so.withdraw_datetime = (so.flags & ~1) | 2, dt(now())
        return push("OnStopOrder", so)
    end
    if so.stop_order_type ~= 6 then
        local sp = so.stop_order_type == 9 and so.condition_price2 or so.condition_price
        if (sell and last <= sp) or (not sell and last >= sp) then price = so.price end
    end
    if not price and (so.stop_order_type == 6 or so.stop_order_type == 9) then
        if (sell and last >= so.condition_price) or (not sell and last <= so.condition_price) then x.reached = true end
        if x.reached then
            x.extreme = sell and math.max(x.extreme or last, last) or math.min(x.extreme or last, last)
            local off = x.offset_pct and x.extreme * so.offset / 100 or so.offset
            if (sell and x.extreme - last >= off) or (not sell and last - x.extreme >= off) then
                local spr = x.spread_pct and last * so.spread / 100 or so.spread
                price = round(sell and last - spr or last + spr, m.scale)
            end
        end
    end
    if not price then return end
    local acc = find(T.trade_accounts, function(a) return a.trdaccid == so.account end)
    local o = place(m, { QUANTITY = tostring(so.qty), OPERATION = sell and "S" or "B", ACCOUNT = so.account, CLIENT_CODE = so.client_code, COMMENT = so.brokerref }, price, so.trans_id, acc)
    so.flags, so.linkedorder, so.balance = so.flags & ~1, o.order_num, 0
    push("OnStopOrder", so)
    push("OnOrder", o)
    match(o, true)
    if co and co.flags & 1 ~= 0 then cancel(co) end
end

---------------------------------------------------------------------------------------------------
-- the fake terminal API that RunScript code sees

local later = {}
local api = {}
local function rows(name) return T[name] or error("unknown table " .. tostring(name)) end

function api.getClassesList() local s = "" for _, c in ipairs(T.classes) do s = s .. c.code .. "," end return s end
function api.getClassInfo(c) return copy(find(T.classes, function(r) return r.code == c end)) end
function api.getClassSecurities(c) local s = "" for _, r in ipairs(T.securities) do if r.class_code == c then s = s .. r.code .. "," end end return s end
function api.getSecurityInfo(c, s) local m = market(c, s) return m and copy(m.row) end
function api.getNumberOf(name) return #rows(name) end
function api.getItem(name, n) return copy(rows(name)[math.floor(n) + 1]) end
function api.SearchItems(name, first, last, fn)
    local r, res = rows(name), {}
    for n = math.max(0, first), math.min(last, #r - 1) do if fn(r[n + 1]) then res[#res + 1] = n end end
    if #res > 0 then return res end
end
function api.getOrderByNumber(c, num_)
    local o, n = find(T.orders, function(r) return r.class_code == c and r.order_num == num_ end)
    if o then return copy(o), n - 1 end
end
function api.getParamEx(c, s, name) return param(market(c, s), name) end
function api.getQuoteLevel2(c, s) local m = market(c, s) return m and quotes(m) or { bid_count = "0", offer_count = "0" } end
function api.getMoney(client, firm, tag, curr)
    local r = find(T.money_limits, function(x) return x.client_code == client and x.firmid == firm and x.tag == tag and x.currcode == curr and x.limit_kind == 0 end) or fill({}, "", MONEY[2])
    return { money_open_limit = r.openlimit, money_limit_locked_nonmarginal_value = 0, money_limit_locked = r.locked, money_open_balance = r.openbal,
        money_current_limit = r.currentlimit, money_current_balance = r.currentbal, money_limit_available = r.currentbal - r.locked }
end
function api.getMoneyEx(firm, client, tag, curr, kind)
    return copy(find(T.money_limits, function(x) return x.firmid == firm and x.client_code == client and x.tag == tag and x.currcode == curr and x.limit_kind == kind end))
end
function api.getDepo(client, firm, sec, acc)
    local r = find(T.depo_limits, function(x) return x.client_code == client and x.firmid == firm and x.sec_code == sec and x.trdaccid == acc and x.limit_kind == 0 end) or fill({}, "", DEPO[2])
    return { depo_limit_locked_buy_value = r.locked_buy_value, depo_current_balance = r.currentbal, depo_limit_locked_buy = r.locked_buy,
        depo_limit_locked = r.locked_sell, depo_limit_available = r.currentbal - r.locked_sell, depo_current_limit = r.currentlimit,
        depo_open_balance = r.openbal, depo_open_limit = r.openlimit }
end
function api.getDepoEx(firm, client, sec, acc, kind)
    return copy(find(T.depo_limits, function(x) return x.firmid == firm and x.client_code == client and x.sec_code == sec and x.trdaccid == acc and x.limit_kind == kind end))
end
function api.getFuturesLimit(firm, acc, ty, curr)
    return copy(find(T.futures_client_limits, function(x) return x.firmid == firm and x.trdaccid == acc and x.limit_type == ty and x.currcode == curr end))
end
function api.getFuturesHolding(firm, acc, sec, ty)
    return copy(find(T.futures_client_holding, function(x) return x.firmid == firm and x.trdaccid == acc and x.sec_code == sec and x.type == ty end))
end
local function portfolio(firm, client, kind)
    local money = find(T.money_limits, function(x) return x.firmid == firm and x.client_code == client and x.limit_kind == kind end)
    local fut = find(T.futures_client_limits, function(x) return x.firmid == firm and x.trdaccid == client end)
    if not money and not fut then return {} end
    local in_assets, assets, long_value = 0, 0, 0
    if money then
        in_assets, assets = money.openbal, money.currentbal
        for _, d in ipairs(T.depo_limits) do
            local m = find(markets, function(x) return x.row.code == d.sec_code end)
            if m and d.firmid == firm and d.client_code == client and d.limit_kind == kind then
                in_assets, long_value = in_assets + d.openbal * prev(m), long_value + d.currentbal * m.last
            end
        end
    else
        in_assets, assets = fut.cbplimit, fut.cbplimit + fut.varmargin
    end
    local all = assets + long_value
    local free = money and money.currentbal or fut.cbplimit - fut.cbplused - fut.cbplplanned
    local f = function(v) return fmt(v, 2) end
    return { is_leverage = "", in_assets = f(in_assets), leverage = "0", open_limit = "0", val_short = "0", val_long = f(long_value),
        val_long_margin = "0", val_short_margin = "0", assets = f(all), cur_leverage = "0", margin = "0", lim_all = f(free), av_lim_all = f(free),
        locked_buy = "0", locked_buy_margin = "0", locked_buy_gourantee = "0", locked_buy_non_margin = "0", locked_sell = "0", locked_value_coef = "0",
        in_all_assets = f(in_assets), all_assets = f(all), profit_loss = f(all - in_assets), rate_change = f(in_assets ~= 0 and (all - in_assets) / in_assets * 100 or 0),
        lim_buy = f(free), lim_sell = f(long_value), lim_non_margin = f(free), lim_buy_asset = f(free), init_margin = "0", min_margin = "0",
        corrected_margin = "0", total_money_bal = f(assets), total_locked_money = "0", haircuts = "0", varmargin = fut and f(fut.varmargin) or "0",
        go_for_positions = fut and f(fut.cbplused) or "0", go_for_orders = "0", rate_futures = "0", is_qual_client = "0", is_futures = fut and "1" or "0", curr_tag = "SUR" }
end
function api.getPortfolioInfo(firm, client) return portfolio(firm, client, 0) end
function api.getPortfolioInfoEx(firm, client, kind) return portfolio(firm, client, kind) end
function api.CalcBuySell(c, s, client, acc, price, is_buy, is_market)
    local m = market(c, s)
    if not m then return 0, 0 end
    if is_market or price == 0 then price = is_buy and m.offer[1].price or m.bid[1].price end
    if m.futures then
        local lim = find(T.futures_client_limits, function(x) return x.trdaccid == acc end)
        local go = m.params[is_buy and "BUYDEPO" or "SELLDEPO"] or 0
        if not lim or go <= 0 then return 0, 0 end
        return math.floor((lim.cbplimit - lim.cbplused - lim.cbplplanned) / go), 0
    end
    if is_buy then
        local r = find(T.money_limits, function(x) return x.client_code == client and x.limit_kind == 0 end)
        return r and math.floor(r.currentbal / (price * m.lot)) or 0, 0
    end
    local r = find(T.depo_limits, function(x) return x.client_code == client and x.sec_code == s and x.trdaccid == acc and x.limit_kind == 0 end)
    return r and r.currentbal // m.lot or 0, 0
end
function api.CreateDataSource(c, s, interval, p)
    local m = market(c, s)
    if not m then return nil, cp("Не найден инструмент ") .. tostring(c) .. ":" .. tostring(s) end
    if not valid_interval[interval] then return nil, cp("Неверный интервал ") .. tostring(interval) end
    if p then return nil, cp("Источники данных по параметрам не поддерживаются") end
    local list = candles(m, interval)
    local ds = {}
    function ds:Size() return #list end
    function ds:T(n) return list[n] and dt(list[n].t) end
    function ds:O(n) return list[n] and list[n].o end
    function ds:H(n) return list[n] and list[n].h end
    function ds:L(n) return list[n] and list[n].l end
    function ds:C(n) return list[n] and list[n].c end
    function ds:V(n) return list[n] and list[n].v end
    return ds
end
for k, v in pairs(INTERVALS) do api[k] = v end

-- Charts: a tag names a security's candles (one line) or simple moving averages of them (a line
-- per period).
local function chart(tag)
    local ch = data.charts[tag]
    if not ch then return nil end
    return ch, candles(market(ch.class_code, ch.sec_code), ch.interval), ch.sma and #ch.sma or 1
end
function api.getLinesCount(tag) local _, _, n = chart(tag) return n or 0 end
function api.getNumCandles(tag) local _, list = chart(tag) return list and #list or 0 end
function api.getCandlesByIndex(tag, line, first, count)
    local ch, list, lines = chart(tag)
    if not ch then return nil, 0, "" end
    local t, n = {}, 0
    if line >= lines then return t, 0, "" end
    local p = ch.sma and ch.sma[line + 1]
    for k = first + 1, math.min(first + count, #list) do
        local c, rec = list[k]
        if p then
            local sum = 0
            for j = math.max(1, k - p + 1), k do sum = sum + list[j].c end
            local v = round(sum / math.min(p, k), 4)
            rec = { open = v, high = v, low = v, close = v, volume = 0, doesExist = k >= p and 1 or 0 }
        else
            rec = { open = c.o, high = c.h, low = c.l, close = c.c, volume = c.v, doesExist = 1 }
        end
        rec.datetime = dt(c.t)
        t[n], n = rec, n + 1
    end
    return t, n, p and ("SMA(" .. p .. ")") or ch.sec_code
end

function api.getInfoParam(name)
    local t = now()
    local v = ({ VERSION = info.VERSION, TRADEDATE = os.date("%d.%m.%Y", math.floor(t)), SERVERTIME = os.date("%H:%M:%S", math.floor(t)),
        LOCALTIME = os.date("%H:%M:%S", math.floor(t)), LASTRECORDTIME = os.date("%H:%M:%S", math.floor(t)), IPADDRESS = "127.0.0.1",
        IPPORT = tostring(io_port) })[tostring(name):upper()]
    return v or info[tostring(name):upper()] or ""
end
function api.isConnected() return 1 end
function api.getScriptPath() return dir end
function api.getWorkingFolder() return dir end
function api.message(text, icon) io.stderr:write("message(", tostring(icon or 1), "): ", tostring(text), "\n") return 1 end
function api.sendTransaction(t)
    if type(t) ~= "table" then return cp("Транзакция должна быть таблицей") end
    local tr = {}
    for k, v in pairs(t) do tr[tostring(k):upper()] = tostring(v) end
    local f = ACTIONS[tr.ACTION or ""]
    if not f then return cp("Неизвестное действие ACTION: ") .. tostring(tr.ACTION) end
    for k in ("TRANS_ID " .. REQUIRED[tr.ACTION]):gmatch("%S+") do
        if not tr[k] or tr[k] == "" then return cp("Не указан параметр ") .. k end
    end
    for k in pairs(NUMERIC) do
        if tr[k] and not tonumber(tr[k]) then return cp("Неверное значение параметра ") .. k end
    end
    if tr.OPERATION and tr.OPERATION ~= "B" and tr.OPERATION ~= "S" then return cp("Неверное значение параметра OPERATION") end
    later[#later + 1] = function() f(tr) end
    return ""
end

local function band(a, b, ...) local r = math.floor(a) & math.floor(b) return ... and band(r, ...) or r end
local function bor(a, b, ...) local r = math.floor(a) | math.floor(b) return ... and bor(r, ...) or r end
local function bxor(a, b, ...) local r = math.floor(a) ~ math.floor(b) return ... and bxor(r, ...) or r end
api.bit = { band = band, bor = bor, bxor = bxor, bnot = function(a) return ~math.floor(a) end }

-- The bridge's own functions: version, subscriptions, data sources held for the client.
function api.getScriptVersion() return script_version end
local function sub(set) return function(c, s) if not market(c, s) then return false end set[c .. "|" .. s] = true return true end end
local function unsub(set) return function(c, s) local was = set[c .. "|" .. s] ~= nil set[c .. "|" .. s] = nil return was end end
function api.SubscribeOnParam(c, s, names)
    if not market(c, s) then return false end
    local set = subs.param[c .. "|" .. s] or {}
    for _, n in ipairs(names or {}) do set[n] = true end
    subs.param[c .. "|" .. s] = set
    return true
end
api.UnSubscribeOnParam = function(c, s) return unsub(subs.param)(c, s) end
api.SubscribeOnQuote = function(c, s) return sub(subs.quote)(c, s) end
api.UnSubscribeOnQuote = function(c, s) return unsub(subs.quote)(c, s) end
function api.UnSubscribeAllOnQuote(on_server) subs.quote = {} if on_server then subs.l2 = {} end return true end
function api.IsSubscribedOnQuote(c, s) return subs.quote[c .. "|" .. s] ~= nil end
api.Subscribe_Level_II_Quotes = function(c, s) return sub(subs.l2)(c, s) end
function api.IsSubscribed_Level_II_Quotes(c, s) return subs.l2[c .. "|" .. s] ~= nil end
api.SubscribeOnAllTrade = function(c, s) return sub(subs.alltrade)(c, s) end
api.UnSubscribeOnAllTrade = function(c, s) return unsub(subs.alltrade)(c, s) end
local function dskey(c, s, interval, p) return table.concat({ c, s, tostring(interval), tostring(p) }, "|") end
function api.MakeDataSource(c, s, interval, p)
    local k = dskey(c, s, interval, p)
    if subs.ds[k] then return { status = 2 } end
    local ds, err = api.CreateDataSource(c, s, interval, p)
    if not ds then return { status = 0, err = err } end
    subs.ds[k] = { class_code = c, sec_code = s, interval = interval, param = p, subscribed = false }
    return { status = 1 }
end
local function each_ds(c, s, interval, p, f)
    local done = false
    for k, d in pairs(subs.ds) do
        if d.class_code == c and d.sec_code == s and (interval == nil or k == dskey(c, s, interval, p)) then f(k, d) done = true end
    end
    return done
end
function api.DataSourceIsReady(c, s, interval, p)
    return subs.ds[dskey(c, s, interval, p)] ~= nil and #candles(market(c, s), interval) > 0
end
function api.CloseDataSource(c, s, interval, p) return each_ds(c, s, interval, p, function(k) subs.ds[k] = nil end) end
function api.SubscribeOnDataSource(c, s, interval, p) return each_ds(c, s, interval, p, function(_, d) d.subscribed = true end) end
function api.UnSubscribeOnDataSource(c, s, interval, p) return each_ds(c, s, interval, p, function(_, d) d.subscribed = false end) end

for _, n in ipairs({ "assert", "error", "ipairs", "next", "pairs", "pcall", "select", "tonumber", "tostring", "type", "setmetatable",
    "getmetatable", "rawget", "rawset", "rawequal", "rawlen", "string", "table", "math", "utf8" }) do api[n] = _G[n] end
api.unpack = table.unpack
api.os = { time = os.time, date = os.date, clock = os.clock, difftime = os.difftime }

---------------------------------------------------------------------------------------------------
-- requests (IO)

local commands = {}
function commands.RunScript(a)
    local chunk, err = load(a.code or "", "=RunScript", "t", setmetatable({}, { __index = api }))
    if not chunk then return nil, err end
    local r = chunk()
    if r ~= nil and type(r) ~= "table" then return nil, "the script returned a " .. type(r) .. ", not a table" end
    return r
end
local function chart_rows(a, f)
    local n = api.getNumCandles(a.name)
    if not data.charts[a.name] then return nil, "ERROR_UNKNOWN_IND_ID" end
    if n == 0 then return nil, "ERROR_IND_IS_EMPTY" end
    local count = math.tointeger(tonumber(a.count)) or 0
    local first = (count > 0 and count < n) and n - count or 0
    local lines = {}
    for l = 0, api.getLinesCount(a.name) - 1 do
        lines[l] = api.getCandlesByIndex(a.name, l, first, n - first)
        if not lines[l] then return nil, "ERROR_GET_CANDLES_IS_NULL" end
    end
    local out = {}
    for k = 0, n - first - 1 do out[#out + 1] = f(lines, k, a.de == "True") end
    if #out > 0 then return out end
end
function commands.getCandles(a)
    return chart_rows(a, function(lines, k, de)
        local c = lines[0][k]
        if not de or c.doesExist == 1 then return c end
    end)
end
function commands.getIndicatorValues(a)
    return chart_rows(a, function(lines, k, de)
        local row = { datetime = lines[0][k].datetime, values = {} }
        for l = 0, #lines do
            local c = lines[l][k]
            if de and c.doesExist ~= 1 then return nil end
            row.values[l + 1] = { val = c.close, de = c.doesExist == 1 }
        end
        return row
    end)
end

local function handle(line)
    local ok, req = pcall(cjson.decode, line)
    if not ok or type(req) ~= "table" then return cjson.encode({ id = 0, status = 0, error = "bad request: " .. tostring(req) }) .. "\n" end
    local id = math.tointeger(req.id) or 0
    local f = commands[req.cmd]
    local r, err
    if not f then err = "unknown command " .. tostring(req.cmd)
    else
        local ok2, d, e = pcall(f, type(req.args) == "table" and req.args or {})
        if not ok2 then err = tostring(d) else r, err = d, e end
    end
    local enc_ok, s = pcall(cjson.encode, { id = id, status = err and 0 or 1, error = err, data = not err and r or nil })
    if not enc_ok then s = cjson.encode({ id = id, status = 0, error = "the result cannot be sent: " .. s }) end
    return s .. "\n"
end

local function run_later()
    local l = later
    later = {}
    for _, f in ipairs(l) do
        local ok, err = pcall(f)
        if not ok then io.stderr:write("transaction failed: ", tostring(err), "\n") end
    end
end

---------------------------------------------------------------------------------------------------
-- the market timer: each tick moves every price one step along its path

local function tick_all()
    local t = now()
    for _, m in ipairs(markets) do
        m.pos = m.pos % #m.path + 1
        local price = m.path[m.pos]
        market_trade(m, price, m.pathq[m.pos], price < m.last, t)
        make_book(m)
        local k = m.row.class_code .. "|" .. m.row.code
        for _, o in ipairs(T.orders) do if key(o) == k then match(o, false) end end
        for _, so in ipairs(T.stop_orders) do if key(so) == k and so.flags & 1 ~= 0 then check_stop(so, m) end end
        if subs.param[k] then
            local ps = {}
            for n in pairs(subs.param[k]) do ps[n] = param(m, n) ps[n].result = nil end
            push("OnParam", { class_code = m.row.class_code, sec_code = m.row.code, params = ps })
        end
        if subs.quote[k] then
            local q = quotes(m)
            push("OnQuote", { class_code = m.row.class_code, sec_code = m.row.code, bid = q.bid, offer = q.offer })
        end
    end
    for _, d in pairs(subs.ds) do
        if d.subscribed then
            local list = candles(market(d.class_code, d.sec_code), d.interval)
            local c = list[#list]
            push("OnDataSource", { class_code = d.class_code, sec_code = d.sec_code, interval = d.interval, param = d.param,
                datetime = dt(c.t), open = c.o, high = c.h, low = c.l, close = c.c, volume = c.v })
        end
    end
end

---------------------------------------------------------------------------------------------------
-- main loop

local function listen(port)
    local s = assert(socket.bind("127.0.0.1", port))
    s:settimeout(0)
    return s
end
local srv_io, srv_cb = listen(io_port), listen(cb_port)
local function accept(srv, old)
    local c = srv:accept()
    if not c then return old end
    if old then old:close() end
    c:settimeout(0)
    c:setoption("tcp-nodelay", true)
    return c
end
local function read_all(c)
    local parts = {}
    while true do
        local d, err, part = c:receive(8192)
        parts[#parts + 1] = d or part
        if not d then return table.concat(parts), err == "closed" end
    end
end

print(("QUIK stand-in: IO 127.0.0.1:%d, CB 127.0.0.1:%d, bridge %s, terminal %s"):format(io_port, cb_port, script_version, info.VERSION))
io.stdout:flush()
local io_c, io_buf, next_tick = nil, "", now() + tick
while true do
    local rs = { srv_io, srv_cb }
    if io_c then rs[#rs + 1] = io_c end
    if cb_c then rs[#rs + 1] = cb_c end
    local ready = socket.select(rs, nil, math.max(0, next_tick - now()))
    for _, s in ipairs(ready) do
        if s == srv_io then
            io_c, io_buf = accept(srv_io, io_c), ""
            reset_subs()
        elseif s == srv_cb then
            cb_c = accept(srv_cb, cb_c)
        elseif s == io_c then
            local got, closed = read_all(io_c)
            io_buf = io_buf .. got
            for line in io_buf:gmatch("([^\n]*)\n") do
                if line:find("%S") and io_c then
                    if not send(io_c, handle(line)) then closed = true end
                    run_later()
                end
            end
            io_buf = io_buf:match("[^\n]*$")
            if closed and io_c then io_c:close() io_c = nil end
        elseif s == cb_c then
            local _, closed = read_all(cb_c)
            if closed then cb_c:close() cb_c = nil end
        end
    end
    if now() >= next_tick then
        local ok, err = pcall(tick_all)
        if not ok then io.stderr:write("tick failed: ", tostring(err), "\n") end
        next_tick = math.max(next_tick + tick, now())
    end
end
