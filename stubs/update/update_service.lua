-- Stand-in for the maker's update web service (the SOAP "AuthService" that
-- IxriLia.UpdateServices.AuthService calls; it is not available). A tiny HTTP
-- server on 127.0.0.1 that answers the SOAP 1.1 CheckUpdate operation with the
-- latest version, download URL (sent base64-encoded, as the program expects)
-- and description given on its own command line. The program compares the
-- version with its own and offers the download when it is newer.
--
-- Usage: lua5.4 update_service.lua PORT VERSION URL DESCRIPTION [MODULE ...]
--   e.g. lua5.4 stubs/update/update_service.lua 34150 9.0.0.0 http://127.0.0.1/IxriLia.zip "Новая версия"
-- Point the setting IxriLia_UpdateServices_AuthService at
-- http://127.0.0.1:PORT/AuthService.asmx (its default uses port 34150).
-- Needs lua-socket (socket and mime modules). Prints "listening on PORT" when ready.

local socket = require("socket")
local mime = require("mime")

local port, version, url, description = tonumber(arg[1]), arg[2], arg[3], arg[4]
if not (port and version and url and description) then
    io.stderr:write("usage: lua5.4 update_service.lua PORT VERSION URL DESCRIPTION [MODULE ...]\n")
    os.exit(2)
end
local modules = {}
for i = 5, #arg do modules[#modules + 1] = arg[i] end

local NS = "http://tempuri.org/"

local function xml_escape(s)
    return (s:gsub("&", "&amp;"):gsub("<", "&lt;"):gsub(">", "&gt;"):gsub('"', "&quot;"))
end

local function envelope(body)
    return '<?xml version="1.0" encoding="utf-8"?>'
        .. '<soap:Envelope xmlns:soap="http://schemas.xmlsoap.org/soap/envelope/"'
        .. ' xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance"'
        .. ' xmlns:xsd="http://www.w3.org/2001/XMLSchema">'
        .. '<soap:Body>' .. body .. '</soap:Body></soap:Envelope>'
end

local function check_update_response()
    local items = {}
    for _, m in ipairs(modules) do items[#items + 1] = "<string>" .. xml_escape(m) .. "</string>" end
    return envelope('<CheckUpdateResponse xmlns="' .. NS .. '"><CheckUpdateResult>'
        .. "<version>" .. xml_escape(version) .. "</version>"
        .. "<url>" .. mime.b64(url) .. "</url>"
        .. "<description>" .. xml_escape(description) .. "</description>"
        .. "<modules>" .. table.concat(items) .. "</modules>"
        .. "</CheckUpdateResult></CheckUpdateResponse>")
end

local function fault(text)
    return envelope("<soap:Fault><faultcode>soap:Client</faultcode><faultstring>"
        .. xml_escape(text) .. "</faultstring></soap:Fault>")
end

local function send(client, status, body)
    client:send("HTTP/1.1 " .. status .. "\r\n"
        .. "Content-Type: text/xml; charset=utf-8\r\n"
        .. "Content-Length: " .. #body .. "\r\n"
        .. "Connection: close\r\n\r\n" .. body)
end

-- Reads one request: request line, headers (names in lower case) and body
-- (Content-Length or chunked).
local function read_request(client)
    local line, err = client:receive("*l")
    if not line then return nil, err end
    local method, path = line:match("^(%S+)%s+(%S+)")
    local headers = {}
    while true do
        local h = client:receive("*l")
        if not h or h == "" then break end
        local name, value = h:match("^([^:]+):%s*(.*)$")
        if name then headers[name:lower()] = value end
    end
    if (headers["expect"] or ""):lower() == "100-continue" then
        client:send("HTTP/1.1 100 Continue\r\n\r\n")
    end
    local body = ""
    if headers["content-length"] then
        body = client:receive(tonumber(headers["content-length"])) or ""
    elseif (headers["transfer-encoding"] or ""):lower():find("chunked") then
        local parts = {}
        while true do
            local size = tonumber((client:receive("*l") or "0"):match("%x+") or "0", 16)
            if size == 0 then client:receive("*l") break end
            parts[#parts + 1] = client:receive(size)
            client:receive("*l")
        end
        body = table.concat(parts)
    end
    return { method = method, path = path, headers = headers, body = body }
end

local function handle(client)
    local req = read_request(client)
    if not req then return end
    local action = (req.headers["soapaction"] or ""):gsub('"', "")
    if req.method ~= "POST" then
        send(client, "405 Method Not Allowed", fault("Only SOAP POST is served"))
    elseif action == NS .. "CheckUpdate" or (action == "" and req.body:find("<%w*:?CheckUpdate[%s>]")) then
        local client_version = req.body:match("<%w*:?version>([^<]*)<") or "?"
        io.stderr:write("CheckUpdate from version " .. client_version .. " -> " .. version .. "\n")
        send(client, "200 OK", check_update_response())
    else
        send(client, "500 Internal Server Error", fault("Unknown SOAP action: " .. action))
    end
end

local server = assert(socket.bind("127.0.0.1", port))
print("listening on " .. port)
io.stdout:flush()
while true do
    local client = server:accept()
    if client then
        client:settimeout(10)
        local ok, err = pcall(handle, client)
        if not ok then io.stderr:write("error: " .. tostring(err) .. "\n") end
        client:close()
    end
end
